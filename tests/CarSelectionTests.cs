/*
 * Car selection's jobs and the rules they rest on, through the commands a
 * player types in scene CarSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : GameTest
{
	/// <summary>
	/// The four car object names; the buttons Car1 to Car4 pick orangeCar, blueCar, yellowCar and
	/// whiteCar in that order.
	/// </summary>
	static string[] Cars = { "orangeCar", "blueCar", "yellowCar", "whiteCar" };

	/// <summary>
	/// Asserts that the named car is the only one of Cars that GameObject.Find can see; a name
	/// outside the list makes every car expected inactive.
	/// </summary>
	static void OnlyCar (string car)
	{
		foreach (string c in Cars) Assert.Equal(c == car, Active(c));
	}

	[Fact]
	public void StartAsksForAnAdShowsCashAndDrivesCarOneIn ()
	{
		PlayerPrefs.SetInt("cashEarned", 2500);
		// Mission is seeded with 3 so the test can show that opening the scene resets it to 1.
		PlayerPrefs.SetInt("Mission", 3);
		host.Start("CarSelection");
		Assert.Contains("[ad] Heyzap ad asked for", Log);
		Assert.Contains("[sound] carSelectionMusic on Main Camera", Log);
		// Cash is shown with a dollar sign and no separators, so 2500 becomes "$2500".
		Assert.Contains("cash \"$2500\"", Run("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
		OnlyCar("orangeCar");
		// Car one needs no purchase, so it shows its specs and next, and never a price tag or buy.
		Assert.True(Active("car1specs") && Active("next"));
		Assert.False(Active("pricetag") || Active("buy"));
		// The shown car starts left of x -7 and drives in to the origin within two seconds.
		Assert.True(Find<Transform>("orangeCar").position.x < -7);
		Run("wait 2");
		Assert.Equal(Vector3.zero, Find<Transform>("orangeCar").position);
	}

	[Fact]
	public void EachCarShowsItsSpecsPriceAndNextOrBuy ()
	{
		// The purchase flag is the string "True". Setting it for car four lets whiteCar show next,
		// while the unbought blueCar shows buy.
		PlayerPrefs.SetString("car4purchased", "True");
		host.Start("CarSelection");
		Run("click Car2");
		OnlyCar("blueCar");
		Assert.True(Active("car2specs") && Active("buy"));
		Assert.False(Active("car1specs") || Active("next"));
		// The prices checked are 10000 for Car2, 50000 for Car3 and 100000 for Car4.
		Assert.Equal("$10000", Find<Text>("carPrice").text);
		Assert.True(Find<Transform>("blueCar").position.x < -7);
		Assert.Contains("car blueCar at", Run("wait 2", "show"));
		Assert.Equal(Vector3.zero, Find<Transform>("blueCar").position);
		Run("click Car3");
		OnlyCar("yellowCar");
		Assert.Equal("$50000", Find<Text>("carPrice").text);
		Run("click Car4");
		OnlyCar("whiteCar");
		Assert.Equal("$100000", Find<Text>("carPrice").text);
		Assert.True(Active("next"));
		Assert.False(Active("buy"));
		Run("click Car1");
		OnlyCar("orangeCar");
		Assert.False(Active("pricetag") || Active("buy"));
	}

	[Fact]
	public void FlaresBurnTenSecondsForCarsOneAndTwoAndWheelsSpin ()
	{
		host.Start("CarSelection");
		Run("click Car2");
		Transform wheel = Find<Transform>("WheelFL");
		Quaternion before = wheel.localRotation;
		Run("wait 0.1");
		Assert.True(Active("flareLeft") && Active("flareRight"));
		// Only blueCar is active here, so the WheelFL that Find returns must belong to it.
		Assert.True(wheel.parent == Find<Transform>("blueCar"));
		Assert.NotEqual(before, wheel.localRotation);
		// Car three hides both flares. Car one lights them again, and they go out once ten more
		// seconds pass.
		Run("click Car3", "wait 0.1");
		Assert.False(Active("flareLeft") || Active("flareRight"));
		Run("click Car1", "wait 0.1");
		Assert.True(Active("flareLeft"));
		Run("wait 10");
		Assert.False(Active("flareLeft"));
	}

	[Fact]
	public void BuyTakesThePriceDownToTheLastDollarAndIsKept ()
	{
		PlayerPrefs.SetInt("cashEarned", 60000);
		host.Start("CarSelection");
		// Car three takes 60000 down to 10000. Car two then costs exactly the 10000 left, and
		// buying it reaches 0, so an exact match is enough to buy.
		Run("click Car3", "click buy");
		Assert.Equal(10000, PlayerPrefs.GetInt("cashEarned"));
		Run("click Car2", "click buy");
		Assert.Equal(0, PlayerPrefs.GetInt("cashEarned"));
		Assert.Equal("True", PlayerPrefs.GetString("car2purchased"));
		Assert.True(Active("next"));
		Assert.False(Active("buy"));
		Assert.Contains("cash \"$0\"", Run("show"));
		// Restarting the scene on the same prefs file keeps Car3 bought, so next shows without
		// buying again.
		host.Start("CarSelection");
		Run("click Car3");
		Assert.True(Active("next"));
	}

	[Fact]
	public void BuyWithTooLittleCashShowsThePanelAndSellsNothing ()
	{
		// 99999 is one short of car four's 100000 price.
		PlayerPrefs.SetInt("cashEarned", 99999);
		host.Start("CarSelection");
		Run("click Car4", "click buy");
		Assert.True(Active("insufficientCashPanel"));
		Assert.Equal(99999, PlayerPrefs.GetInt("cashEarned"));
		// No purchase key is written, so GetString returns an empty string.
		Assert.Equal("", PlayerPrefs.GetString("car4purchased"));
		// The car stays unbought, so next is still absent and the click reports it.
		Assert.Equal("next is not on the screen\n", Run("click next"));
		Run("click cancel");
		Assert.False(Active("insufficientCashPanel"));
		// The panel's store button replaces it with the cash store.
		Run("click buy", "click store");
		Assert.True(Active("cashStorePanel"));
		Assert.False(Active("insufficientCashPanel"));
	}

	[Fact]
	public void CashStoreOpensClosesAndEscapeOrBackCloseItFirst ()
	{
		host.Start("CarSelection");
		Run("click cashStore", "click closeStore");
		Assert.False(Active("cashStorePanel"));
		Run("click cashStore", "key Escape");
		Assert.False(Active("cashStorePanel"));
		// Back first closes the open store and keeps the scene and car panel.
		Run("click cashStore", "click back");
		Assert.False(Active("cashStorePanel"));
		Assert.Equal("CarSelection", Application.loadedLevelName);
		Assert.True(Active("carSelectionPanel"));
	}

	[Fact]
	public void NextSavesTheCarAndShowsTrackOne ()
	{
		PlayerPrefs.SetString("car4purchased", "True");
		host.Start("CarSelection");
		Run("click Car4", "click next");
		// Next writes a control flag for every car: "True" for the picked one and "False" for the
		// other three.
		Assert.Equal("True", PlayerPrefs.GetString("whiteCarControl"));
		foreach (string other in new[] { "orangeCarControl", "blueCarControl", "yellowCarControl" })
			Assert.Equal("False", PlayerPrefs.GetString(other));
		// whiteCar's values are a maximum speed of 50 and an acceleration of 10, and the speed
		// also shows as the text "50".
		Assert.Equal(50, PlayerPrefs.GetInt("maxSpeed"));
		Assert.Equal(10, PlayerPrefs.GetInt("carAcceleration"));
		Assert.Equal("50", Find<Text>("maxSpeed").text);
		Assert.False(Active("carSelectionPanel") || Active("carShop"));
		Assert.True(Active("envPanel") && Active("track1tex") && Active("NextTracks") && Active("track1"));
		Assert.False(Active("track2tex") || Active("backTracks"));
	}

	[Fact]
	public void NextAndPreviousMoveBetweenTheThreeTracks ()
	{
		host.Start("CarSelection");
		Run("click next", "click NextTracks", "wait 2");
		Assert.True(Active("track2tex") && Active("backTracks") && Active("NextTracks"));
		// Each track moves the camera about 5.74 on x: 0, then 5.74, then 11.47, checked to two
		// decimals.
		Assert.Equal(5.74f, Camera.main.transform.position.x, 2);
		Run("click NextTracks", "wait 2");
		Assert.True(Active("track3tex"));
		// The third track is the last, so NextTracks hides.
		Assert.False(Active("NextTracks") || Active("track2tex"));
		Assert.Equal(11.47f, Camera.main.transform.position.x, 2);
		Run("click backTracks", "click backTracks", "wait 2");
		Assert.True(Active("track1tex") && Active("NextTracks"));
		Assert.False(Active("backTracks"));
		Assert.Equal(0, Camera.main.transform.position.x, 2);
	}

	[Fact]
	public void LevelsAfterAnUnclearedOneAreLocked ()
	{
		// Only level one is cleared. Level two, whose previous level is cleared, stays open, and
		// level three is locked.
		PlayerPrefs.SetString("Level1Clear", "True");
		host.Start("CarSelection");
		// The second next goes from the tracks to the levels.
		Run("click next", "click next", "click Level3");
		Assert.True(Active("level3objc") && Active("StartLocked"));
		Assert.False(Active("level1objc"));
		// A locked level hides StartGame and leaves Mission at 1.
		Assert.Equal("StartGame is not on the screen\n", Run("click StartGame"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
		Assert.Contains("[animation] level3Anim on level3objc", Log);
		Run("click Level2");
		Assert.True(Active("StartGame"));
		Assert.False(Active("StartLocked"));
		// Picking an open level writes its number into Mission.
		Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
		// The picked level's pointer turns red and the others turn grey.
		Assert.True(Find<Image>("level2Pointer").color == Color.red);
		Assert.True(Find<Image>("level3Pointer").color == Color.grey);
		Run("click Level1");
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
	}

	[Fact]
	public void StartGameShowsProgressThenLoadsThePickedTrack ()
	{
		host.Start("CarSelection");
		Run("click next", "click NextTracks", "click NextTracks", "click Track2", "click next");
		string screen = Run("click StartGame", "show");
		// StartGame first shows a quarter-filled bar and "25%". After 0.04 seconds the picked
		// track's scene is loaded.
		Assert.Contains("bar fill 0.25", screen);
		Assert.Contains("percent \"25%\"", screen);
		Run("wait 0.04");
		Assert.Equal("Track2", Application.loadedLevelName);
		Assert.Contains("[scene] Track2", Log);
	}

	[Fact]
	public void BackStepsFromLevelsToTracksToCarsToTheMenu ()
	{
		PlayerPrefs.SetString("car2purchased", "True");
		host.Start("CarSelection");
		// Back from the levels returns to the first track with the camera at (0, 1, -10), even
		// though track two was showing.
		Run("click Car2", "click next", "click NextTracks", "click next", "click back");
		Assert.True(Active("envPanel") && Active("track1tex"));
		Assert.False(Active("levelPanel") || Active("backTracks"));
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
		Run("key Escape");
		Assert.True(Active("carSelectionPanel") && Active("carShop"));
		// Returning to the cars shows orangeCar again, although blueCar was picked.
		OnlyCar("orangeCar");
		Run("key Escape");
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void BackFromTheThirdTrackPutsTheCameraBackOnTheCars ()
	{
		host.Start("CarSelection");
		// Back during or after the camera's move toward the third track still leaves it at (0, 1,
		// -10) once the wait ends.
		Run("click next", "click NextTracks", "click NextTracks", "wait 1", "click back", "wait 1");
		Assert.True(Active("carSelectionPanel"));
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
	}

	[Fact]
	public void EscapeClosesTheInsufficientCashPanelFirst ()
	{
		host.Start("CarSelection");
		// The prefs file is new, so cash is below Car2's 10000 and buy opens the panel; Escape
		// closes it without leaving the scene.
		Run("click Car2", "click buy", "key Escape");
		Assert.False(Active("insufficientCashPanel"));
		Assert.Equal("CarSelection", Application.loadedLevelName);
	}
}
