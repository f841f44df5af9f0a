/*
 * Plays the menu scenes through the H helpers. Each test loads a scene with chosen prefs, sends
 * the host's click, pref and level commands, and steps the clock with H.Run. It then checks prefs,
 * texts, slider values, active objects and the loaded scene name. H.Load clears all prefs first,
 * so a test that loads twice starts its second half from only the pairs it passes. Engine state is
 * static and shared, so each test looks up objects after loading its scene, and the layout test
 * puts Screen back to 800 by 480 when it ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void SplashBarFillsThenLoadsTheNextScene () {
		H.Load("Splash");
		Slider bar = H.Get<Slider>("LoadingBar");
		H.Run(4);
		// Four seconds in, the bar must be just over half full. The scene must still be Splash at
		// 7.5 s and must be MainMenu by 7.7 s.
		Assert.InRange(bar.value, 0.5f, 0.51f);
		H.Run(3.5f);
		Assert.Equal("Splash", Engine.sceneName);
		H.Run(0.2f);
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void GarageArrowsPageThroughTheVehiclesShowingOne () {
		H.Load("Vehicle SelectionNew");
		VehicleSelection1 garage = H.Get<VehicleSelection1>("VehicleSelection");
		GameObject left = garage.leftButton, right = garage.rightButton;
		Assert.False(left.activeSelf);
		// The garage opens on entry 0 with the left arrow hidden. Each of four right clicks must
		// leave exactly one active entry of List, stepping 1, 2, 3, 4.
		for (int shown = 1; shown < 5; shown++) {
			H.Do("click RightArrow");
			Assert.Equal(new[] { shown }, Enumerable.Range(0, 5).Where(i => garage.List[i].activeSelf));
		}
		Assert.False(right.activeSelf);
		Assert.True(left.activeSelf);
		// From the last entry, one left click returns to entry 3, and both arrows must then show.
		H.Do("click LeftArrow");
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 5).Where(i => garage.List[i].activeSelf));
		Assert.True(left.activeSelf && right.activeSelf);
	}

	[Fact]
	public void SelectSavesAnOwnedVehicleAndOpensADialogForALockedOne () {
		H.Load("Vehicle SelectionNew", ("TotalCoins", 500));
		// Select on entry 0 saves Vehicle as 1, so the pref counts vehicles from 1 while List
		// counts from 0.
		H.Do("click SelectButton");
		Text shown = H.Get<Text>("ShowText");
		Assert.Equal(1, H.Pref("Vehicle"));
		Assert.Equal("Vehical Selected", shown.text);
		// The confirmation text must stay up for about two seconds: still active at 1.9 s and gone
		// by 2.1 s.
		H.Run(1.9f);
		Assert.True(shown.gameObject.activeSelf);
		H.Run(0.2f);
		Assert.False(shown.gameObject.activeSelf);

		// Entry 1 is locked. Select must leave Vehicle at 1, show no text, and within 1.1 s raise
		// UnlockDialog to y 0.01, checked to 3 decimals.
		H.Do("click RightArrow");
		Assert.NotNull(H.Find("LockedImage"));
		H.Do("click SelectButton");
		H.Run(1.1f);
		Assert.Equal(1, H.Pref("Vehicle"));
		Assert.False(shown.gameObject.activeSelf);
		Assert.Equal(0.01f, H.Find("UnlockDialog").transform.position.y, 3);
	}

	[Fact]
	public void YesBuysWithMoreCoinsThanThePriceNoBuysNothingElseTheCashDialogOpens () {
		H.Load("Vehicle SelectionNew", ("TotalCoins", 250));
		Transform unlock = H.Find("UnlockDialog").transform, cash = H.Find("CashDialog").transform;
		H.Do("click RightArrow");
		H.Do("click SelectButton");
		H.Run(1.1f);
		// No must slide the unlock dialog back down to y -8 and change neither coins nor Vehicle2.
		Assert.StartsWith("clicked", H.Do("click NoButton"));
		H.Run(1.1f);
		Assert.Equal(-8, unlock.position.y, 3);
		Assert.Equal((250, 0), (H.Pref("TotalCoins"), H.Pref("Vehicle2")));

		H.Do("click SelectButton");
		H.Run(1.1f);
		// Yes with 250 coins takes vehicle 2's price of 100, leaving 150. It sets Vehicle2 to 1,
		// writes " 150 $" with its spaces to TotalEarning, and removes LockedImage.
		H.Do("click YesButton");
		Assert.Equal((150, 1), (H.Pref("TotalCoins"), H.Pref("Vehicle2")));
		Assert.Equal(" 150 $", H.Get<TextMesh>("TotalEarning").text);
		Assert.Null(H.Find("LockedImage"));
		// Yes again while the dialog slides away charges nothing more.
		Assert.StartsWith("clicked", H.Do("click YesButton"));
		Assert.Equal(150, H.Pref("TotalCoins"));
		H.Run(1.1f);
		Assert.Equal(-8, unlock.position.y, 3);
		Assert.Equal("150", H.Get<Text>("TotalCoinsText").text);

		// Vehicle 3 costs 200: coins equal to the price open the cash dialog.
		H.Do("pref TotalCoins 200");
		H.Do("click RightArrow");
		H.Do("click SelectButton");
		H.Run(1.1f);
		// With coins exactly equal to the price of 200, the cash dialog must rise while the unlock
		// dialog stays at -8. Closing the cash dialog buys nothing.
		Assert.Equal((0.01f, -8f), (cash.position.y, unlock.position.y));
		H.Do("click CashDialogButton");
		H.Run(1.1f);
		Assert.Equal(-8, cash.position.y, 3);
		Assert.Equal((200, 0), (H.Pref("TotalCoins"), H.Pref("Vehicle3")));
	}

	[Fact]
	public void UpgradeLoadsTheShopForAnOwnedVehicleOnlyAndBackLoadsTheMainMenu () {
		// Only Vehicle2 is owned. On entry 2 (vehicle 3, not owned), Upgrade must stay in the
		// garage and Vehicle stays 0 from the cleared prefs. One step back, on vehicle 2, it must
		// save Vehicle 2 and load UpgradeMenu.
		H.Load("Vehicle SelectionNew", ("Vehicle2", 1));
		H.Do("click RightArrow");
		H.Do("click RightArrow");
		H.Do("click UpgradeButton");
		Assert.Equal(("Vehicle SelectionNew", 0), (Engine.sceneName, H.Pref("Vehicle")));
		H.Do("click LeftArrow");
		H.Do("click UpgradeButton");
		Assert.Equal(("UpgradeMenu", 2), (Engine.sceneName, H.Pref("Vehicle")));

		H.Load("Vehicle SelectionNew");
		H.Do("click BackButton");
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void UpgradeScreenShowsTheChosenCarsLevelsPricesAndCoins () {
		// Vehicle 3 shows carss[2], and the magnet slider and price read the car-3 keys.
		// ShieldPrice has no saved key and must show 50.
		H.Load("UpgradeMenu", ("Vehicle", 3), ("TotalCoins", 420), ("MAG_slider3Value", 40), ("MAGpgradeCost3", 150));
		UpgradeUI ui = H.Get<UpgradeUI>("UpgradeUI");
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => ui.carss[i].activeSelf));
		Assert.Equal(40, H.Get<Slider>("MagnetSlider").value);
		Assert.Equal(("150", "50", "420"), (H.Get<Text>("MagnetPrice").text, H.Get<Text>("ShieldPrice").text, H.Get<Text>("TotalCoins").text));

		// A first visit, with no vehicle chosen yet, works on car 1.
		H.Load("UpgradeMenu", ("TotalCoins", 100));
		ui = H.Get<UpgradeUI>("UpgradeUI");
		Assert.Equal(1, H.Pref("Vehicle"));
		Assert.True(ui.carss[0].activeSelf);
		Assert.Equal("50", H.Get<Text>("HealthPrice").text);
		// Armor on car 1 costs 50 here: 100 coins drop to 50 and car1health becomes 100.
		H.Do("click UpgradeCarArmor");
		Assert.Equal((50, 100), (H.Pref("TotalCoins"), H.Pref("car1health")));
	}

	[Fact]
	public void EachStatButtonBuysAStepUntilTheMaximumAndRefusesWithoutFunds () {
		// Each tuple holds the button, its slider, format strings for the level, price and stat
		// pref keys (filled in with the car number), and the stat a first purchase must store.
		var buttons = new[] {
			("UpgradeCarArmor", "HealthSlider", "HealthSlider{0}Value", "HealthUpgradeCost{0}", "car{0}health", 100),
			("increase_HPEffect", "HPSlider", "HPslider{0}Value", "HPUpgradeCost{0}", "carHP{0}", 10),
			("increase_MagEffect", "MagnetSlider", "MAG_slider{0}Value", "MAGpgradeCost{0}", "carMAG{0}", 1),
			("increase_DshotEffect", "DoubleShotSlider", "DShot_slider{0}Value", "DshotupgradeCost{0}", "carDshot{0}", 1),
			("increase_ShieldEffect", "ShieldSlider", "Shield_slider{0}Value", "ShieldupgradeCost{0}", "carShield{0}", 2)
		};
		for (int car = 1; car <= 5; car++)
			foreach (var (button, slider, level, price, stat, step) in buttons) {
				string levelKey = string.Format(level, car), priceKey = string.Format(price, car), statKey = string.Format(stat, car);
				// From 80 coins and fresh prefs, the first buy costs 50 (80 to 30), sets the level
				// to 20 and the next price to 100, and stores the step. The second buy, now at
				// 100, must be refused with coins, level and stat unchanged.
				H.Load("UpgradeMenu", ("Vehicle", car), ("TotalCoins", 80));
				Text message = H.Get<Text>("ErrorText");
				H.Do("click " + button);
				Assert.Equal((30, 20, 100, step), (H.Pref("TotalCoins"), H.Pref(levelKey), H.Pref(priceKey), H.Pref(statKey)));
				Assert.Equal(20, H.Get<Slider>(slider).value);
				Assert.Equal(("Successfull Upgrade", Color.green), (message.text, message.color));

				H.Do("click " + button);
				Assert.Equal(("Insufficient Funds", Color.red), (message.text, message.color));
				Assert.Equal((30, 20, step), (H.Pref("TotalCoins"), H.Pref(levelKey), H.Pref(statKey)));

				// With 1000 coins and the level forced to 100, the click must report the maximum
				// and leave coins, price and stat untouched.
				H.Do("pref TotalCoins 1000");
				H.Do("pref " + levelKey + " 100");
				H.Do("click " + button);
				Assert.Equal("You already have Max. Specs", message.text);
				Assert.Equal((1000, 100, step), (H.Pref("TotalCoins"), H.Pref(priceKey), H.Pref(statKey)));
			}
	}

	[Fact]
	public void TheDroneIsBoughtOncePerCar () {
		// The drone costs 500 (600 to 100) and swaps the button image. A second try with 600 coins
		// charges nothing, and 499 coins are refused.
		H.Load("UpgradeMenu", ("Vehicle", 4), ("TotalCoins", 600));
		Text message = H.Get<Text>("ErrorText");
		Button drone = H.Get<Button>("DroneButton");
		H.Do("click unlockDrone");
		Assert.Equal((100, 1, "Successfully Activated"), (H.Pref("TotalCoins"), H.Pref("car4Drone"), message.text));
		Assert.Equal("DroneUnlocked", drone.image.overrideSprite.name);
		H.Do("pref TotalCoins 600");
		H.Do("click unlockDrone");
		Assert.Equal((600, "Drone Already Unlocked"), (H.Pref("TotalCoins"), message.text));

		H.Load("UpgradeMenu", ("Vehicle", 5), ("TotalCoins", 499));
		H.Do("click unlockDrone");
		Assert.Equal((499, 0, "Insufficient Funds"), (H.Pref("TotalCoins"), H.Pref("car5Drone"), H.Get<Text>("ErrorText").text));
		Assert.Null(H.Get<Button>("DroneButton").image.overrideSprite);
	}

	[Fact]
	public void UpgradeScreenGoesBackToTheGarageOrOnToLevelSelection () {
		// BackTo must open the garage, and MoveToLevelSelect must open LevelSelection.
		H.Load("UpgradeMenu");
		H.Do("click BackTo");
		Assert.Equal("Vehicle SelectionNew", Engine.sceneName);
		H.Load("UpgradeMenu");
		H.Do("click MoveToLevelSelect");
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void LevelShowsTheLoadingScreenThenLoadsAPlaySceneAfterTwoSeconds () {
		// The level command must show LoadingScreen at once and switch to one of the six play
		// scenes between 1.9 s and 2.1 s.
		H.Load("UpgradeMenu");
		H.Do("level");
		Assert.NotNull(H.Find("LoadingScreen"));
		H.Run(1.9f);
		Assert.Equal("UpgradeMenu", Engine.sceneName);
		H.Run(0.2f);
		Assert.Contains(Engine.sceneName, new[] { "Main", "MainOne", "MainTwo", "MainThree", "MainFour", "MainFive" });
	}

	[Fact]
	public void LayoutScalesFrom800By480ToTheScreen () {
		// 1920 by 1080 against 800 by 480 scales x by 2.4 and y by 2.25: 400 × 2.4 = 960 and 240 ×
		// 2.25 = 540. Screen is reset afterwards because later tests expect 800 by 480.
		Screen.width = 1920;
		Screen.height = 1080;
		Assert.Equal((960f, 540f), (Utils.getX(400), Utils.getY(240)));
		Screen.width = 800;
		Screen.height = 480;
	}
}
