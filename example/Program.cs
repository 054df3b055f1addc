/*
 * Drives the game's scripts from the command line: builds a scene with Scenes and steps Engine in
 * 0.02 s frames. "shop" builds the main menu, calls four purchase methods and prints which of four
 * buttons still show. Otherwise an optional duration and speed (10 each by default) are read, the
 * intro cutscenes run out, and the truck is held at that speed. Timer, fuel, health and needle
 * angle are printed each simulated second, then which end panel shows.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part, as Unity would do it: load a scene, run frames, and press what the player presses.
if (args.Length > 0 && args[0] == "shop")
{
	PurchaseCoins shop = Scenes.MainMenu();
	// One frame first, so each live behaviour's Start has run before the shop methods are called.
	Engine.Frame(0.02f);
	shop.UnlockedAllLevels();
	shop.RemoveAdsPermanent();
	shop.BothUnlock();
	shop.BuyCoins10000();
	foreach (GameObject button in new[] { shop.UnlockAllLevelsPurchase, shop.RemoveAdds, shop.Doboth, shop.RewardedVideoButton })
	{
		Console.WriteLine(button.name + (button.activeSelf ? " still shows" : " is hidden"));
	}
	return;
}

float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
float speed = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10f;
GameManager gm = Scenes.Level();
CutSceneManager_New cutscenes = gm.GetComponent<CutSceneManager_New>();
Engine.Frame(0.02f);
cutscenes.StartCutScenes(0);
while (cutscenes.currentCutScene < cutscenes.Intro_CutScenes.Length) Engine.Frame(0.02f);
Console.WriteLine("Cutscenes over; driving at " + speed + " m/s for " + seconds + " s");

gm.LevelStarted();
gm.SwitchToTruck();
gm.PlayEngineStartSound();
// 50 frames per simulated second, so the default 10 s gives 500 frames.
for (int frame = 1; frame <= seconds * 50; frame++)
{
	gm.Truck.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
	Engine.Frame(0.02f);
	if (frame % 50 != 0) continue;
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,4} s  timer {1}  fuel {2:0.00}  health {3:0.0}  needle {4:0.0}°",
		frame / 50, gm.uicontroller.timer_UI.GetComponentInChildren<Text>().text, gm.Truck.GetComponent<CustomFeulScript>().feul,
		gm.Truck.GetComponent<CustomCarDamageScript>().carHealth, gm.speedNeedle.transform.localRotation.eulerAngles.z));
}
UIController ui = gm.uicontroller;
Console.WriteLine(ui.levelCompletePanel.activeSelf ? "Level complete panel shows"
	: ui.levelFailedPanel.activeSelf ? "Level failed panel shows: " + ui.levelFailedText.text : "No panel shows yet");
