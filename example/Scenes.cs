/*
 * Builds in memory the objects, components and references that two scenes would hold, using short
 * helpers that make named objects, add components and hide them. Level starts from an empty scene
 * and wires a UIController, a truck whose scripts start disabled, a trailer, the car, animal,
 * forklift and minimap cameras, and a GameManager with two intro cutscenes. MainMenu builds five
 * level locks and a shop with four buttons. Object names and parents matter, since the tests look
 * objects up by path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

// What the Unity scenes would hold: the objects, their components and the inspector's references.
public static class Scenes
{
	public static GameManager Level()
	{
		// Engine keeps one global list of objects and routines; clearing it first means objects
		// from an earlier call, such as an earlier test's level, get no more frames.
		Engine.NewScene();
		RenderSettings.fog = true;

		GameObject ui = Make("UI");
		// Builds the chain UI/AllGameUI/Controls/CarUI; the tests find the damage slider by the
		// path "UI/AllGameUI/Controls/CarUI/VehicleDamage", so renaming or re-parenting any link
		// breaks that lookup.
		GameObject carUI = Make("CarUI", Make("Controls", Make("AllGameUI", ui)));
		Add<Slider>("VehicleDamage", carUI);
		// AnimalUI is a sibling of CarUI under Controls and starts hidden.
		GameObject animalUI = Hidden(Make("AnimalUI", carUI.transform.parent.gameObject));
		SpeedoMeter needle = Add<SpeedoMeter>("SpeedNeedle", carUI);
		// The fuel slider sits directly under UI, found as "UI/Feul", with an empty PetrolLogo
		// child.
		Make("PetrolLogo", Add<Slider>("Feul", ui).gameObject);
		UIController uicontroller = Add<UIController>("UIController");
		uicontroller.gameObject.AddComponent<AudioSource>();
		uicontroller.timer_UI = Add<Text>("Timer", uicontroller.gameObject).gameObject;
		// The stub EasyTween flips its object's active flag, so these hidden panels show on their
		// first OpenCloseObjectAnimation call.
		uicontroller.FadePanel = Hidden(Add<EasyTween>("FadePanel", ui).gameObject);
		uicontroller.Tutorial_Intro_Panel = Hidden(Add<EasyTween>("TutorialPanel", ui).gameObject);
		uicontroller.carControls = carUI;
		uicontroller.animalControls = animalUI;
		uicontroller.levelCompletePanel = Hidden(Make("LevelCompletePanel", ui));
		uicontroller.levelFailedPanel = Hidden(Make("LevelFailedPanel", ui));
		uicontroller.levelFailedText = Add<Text>("Reason", uicontroller.levelFailedPanel);
		uicontroller.drivingStart = true;

		GameObject truck = Make("Truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		// The motor lives on a child, so callers reach it with GetComponentInChildren; the tests
		// expect this power of 100 to drop to 0 when the level ends.
		Add<GasMotor>("Engine", truck).power = 100f;
		Make("Helptransform", truck);
		// Engine.Frame neither starts nor updates a disabled behaviour, so each truck script added
		// disabled stays idle until something enables it.
		truck.AddComponent<VehicleAssist>().enabled = false;
		truck.AddComponent<FlipControl>().enabled = false;
		truck.AddComponent<StuntDetect>().enabled = false;
		truck.AddComponent<MobileInputGet>().enabled = false;
		truck.AddComponent<CustomFeulScript>().enabled = false;
		CustomCarDamageScript damage = truck.AddComponent<CustomCarDamageScript>();
		damage.enabled = false;
		// Each smoke system is on its own hidden child of the truck.
		damage.smokeLightFront = Smoke("SmokeLightFront", truck);
		damage.smokeLightBack = Smoke("SmokeLightBack", truck);
		damage.smokeHeavyFront = Smoke("SmokeHeavyFront", truck);
		truck.AddComponent<CustomTruckScript>().enabled = false;

		GameObject trailer = Make("AnimalTrailer(Clone)");
		// The trailer stands 8 units behind the truck, which stays at the origin.
		trailer.transform.position = new Vector3(0f, 0f, -8f);
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Animator>();
		Add<AttachToTrailer>("Cow");
		Add<AttachToTrailer>("ObjectWaypoint");
		Add<Collider>("Wall").gameObject.tag = "Environment";

		GameObject carCam = Make("CarCamera");
		// Camera and listener start off; the camera tests expect them to be switched on by
		// GameManager.
		carCam.AddComponent<Camera>().enabled = false;
		carCam.AddComponent<AudioListener>().enabled = false;
		carCam.AddComponent<SmoothFollow>();
		GameObject animalCam = Make("AnimalCamera");
		Add<Camera>("Camera", animalCam).enabled = false;
		animalCam.GetComponentInChildren<Camera>().gameObject.AddComponent<AudioListener>().enabled = false;
		// Three forklift cameras at x = 0, 10 and 20, turned 0, 45 and 90 degrees about y; for i =
		// 1 that is (10, 3, 0) at 45 degrees. Only the first starts with its camera and listener
		// enabled.
		Camera[] forkliftCams = new Camera[3];
		for (int i = 0; i < 3; i++)
		{
			forkliftCams[i] = Add<Camera>("ForkliftCam" + i);
			forkliftCams[i].transform.position = new Vector3(10f * i, 3f, 0f);
			forkliftCams[i].transform.rotation = Quaternion.Euler(new Vector3(0f, 45f * i, 0f));
			forkliftCams[i].gameObject.AddComponent<AudioListener>().enabled = i == 0;
			forkliftCams[i].enabled = i == 0;
		}
		// Only the first forklift camera gets a SmoothFollow; with no target set, its LateUpdate
		// does nothing.
		forkliftCams[0].gameObject.AddComponent<SmoothFollow>();
		GameObject minimap = Make("MiniMapCamera");
		minimap.AddComponent<miniCameraScript>();
		minimap.AddComponent<Radar>();
		// GUIManager starts disabled; the cutscene test expects it enabled once the intro is over.
		minimap.AddComponent<GUIManager>().enabled = false;
		Make("CutScenes_Samaan");

		GameManager gm = Add<GameManager>("GameManager");
		gm.minimapCam = minimap;
		gm.animal_Cam = animalCam;
		gm.car_Cam = carCam;
		gm.forkliftCams = forkliftCams;
		gm.uicontroller = uicontroller;
		gm.Truck = truck;
		gm.speedNeedle = needle;
		gm.gameObject.AddComponent<AudioSource>();
		CutSceneManager_New cutscenes = gm.gameObject.AddComponent<CutSceneManager_New>();
		cutscenes.hasCutscene = true;
		// The three arrays are indexed together: entry i of each belongs to intro cutscene i.
		cutscenes.Intro_CutScenes = new GameObject[2];
		cutscenes.cutscenes_Texts_Cam = new GameObject[2];
		cutscenes.cutscenes_Texts_Black = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Each cutscene is a hidden object with an AudioSource and a Camera child whose
			// TweenPosition starts disabled; its camera text and black text are hidden children of
			// UI.
			cutscenes.Intro_CutScenes[i] = Hidden(Add<AudioSource>("IntroCutScene" + i).gameObject);
			Add<Camera>("Camera", cutscenes.Intro_CutScenes[i]).gameObject.AddComponent<TweenPosition>().enabled = false;
			cutscenes.cutscenes_Texts_Cam[i] = Hidden(Add<EasyTween>("CamText" + i, ui).gameObject);
			cutscenes.cutscenes_Texts_Black[i] = Hidden(Make("BlackText" + i, ui));
		}
		return gm;
	}

	public static PurchaseCoins MainMenu()
	{
		Engine.NewScene();
		MainMenuController menu = Add<MainMenuController>("MainMenu");
		// Five locks, each a child named "Lock" under "Level1" to "Level5" below the menu object.
		menu.levelLocks = new GameObject[5];
		for (int i = 0; i < menu.levelLocks.Length; i++)
		{
			menu.levelLocks[i] = Make("Lock", Make("Level" + (i + 1), menu.gameObject));
		}
		PurchaseCoins shop = Add<PurchaseCoins>("Shop");
		shop.RemoveAdds_ID = "remove_ads";
		shop.Both = "unlock_all_and_remove_ads";
		shop.UnlockAllLevelsPurchase = Make("UnlockAllLevelsButton", shop.gameObject);
		shop.RemoveAdds = Make("RemoveAdsButton", shop.gameObject);
		shop.Doboth = Make("BothButton", shop.gameObject);
		shop.RewardedVideoButton = Make("RewardedVideoButton", shop.gameObject);
		return shop;
	}

	/// <summary>
	/// The stub's parent setter keeps world position, so a new object, made at the origin, stays at
	/// the world origin whatever its parent's position.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the component, not the object; callers chain .gameObject when they need the object.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Returns the same object so hiding can be done inline while assigning.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static ParticleSystem Smoke(string name, GameObject truck)
	{
		ParticleSystem smoke = Add<ParticleSystem>(name, truck);
		Hidden(smoke.gameObject);
		return smoke;
	}
}
