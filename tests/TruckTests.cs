/*
 * Drives the truck through its fuel, damage, stop-and-start and trailer-door rules. Each test
 * starts from SceneTest's scene with the truck switched in. The helpers set speed on the Rigidbody
 * and fake crashes by sending OnCollisionEnter against the Wall. Results are read from the fuel
 * and damage scripts, the UI sliders, the console log and the failure message.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The truck after SwitchToTruck, its scripts started, driven at a set speed.
public class TruckTests : SceneTest
{
	GasMotor engine;

	/// <summary>
	/// The motor is fetched once and kept, so its power can be checked after stops, restarts and
	/// wrecks.
	/// </summary>
	public TruckTests()
	{
		engine = gm.Truck.GetComponentInChildren<GasMotor>();
		gm.SwitchToTruck();
	}

	/// <summary>
	/// Speed is set straight on the Rigidbody along world z; 10 counts as fast for the fuel and
	/// damage rules, 3 as slow.
	/// </summary>
	void Drive(float speed) { gm.Truck.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed); }

	/// <summary>
	/// The damage code runs from this message alone, with no bodies actually colliding.
	/// </summary>
	void Hit() { gm.Truck.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Wall").GetComponent<Collider>())); }

	CustomFeulScript Fuel() { return gm.Truck.GetComponent<CustomFeulScript>(); }

	CustomCarDamageScript Damage() { return gm.Truck.GetComponent<CustomCarDamageScript>(); }

	[Fact]
	public void FuelDrainsEachSecondAndRunningOutFailsTheLevel()
	{
		Drive(10f);
		Run(1.1f);
		// 100 minus a single 0.04 drain: 1.1 seconds covers one per-second tick, not a continuous
		// drain.
		Assert.Equal(99.96f, Fuel().feul, 3);
		Assert.Equal(Fuel().feul, GameObject.Find("UI/Feul").GetComponent<Slider>().value);
		Fuel().feul = 0.01f;
		// Four seconds gives the empty tank time to cut the motor and raise the failure.
		Run(4f);
		Assert.Equal(0f, engine.power);
		Assert.False(gm.Truck.GetComponent<AudioSource>().enabled);
		AssertFailed("Out of fuel!");
	}

	[Fact]
	public void FuelRulesNoDrainWhenSlowAndLowFuelWarns()
	{
		Drive(3f);
		Run(2f);
		Assert.Equal(100f, Fuel().feul);
		Fuel().feul = 20f;
		// At 20 fuel the low-fuel sound plays at once, but the petrol logo only shows after a
		// further second.
		Run(1f);
		Assert.False(Shown("UI/Feul/PetrolLogo"));
		Assert.Contains("Truck plays PetrolLow", console.ToString());
		Run(1f);
		Assert.True(Shown("UI/Feul/PetrolLogo"));
	}

	[Fact]
	public void HitsAtSpeedCostHealthAndAWreckFailsTheLevel()
	{
		// One frame lets the truck's scripts start, so the hit finds their references.
		Engine.Frame(0.02f);
		Drive(10f);
		Hit();
		Assert.InRange(Damage().carHealth, 95f, 97f);
		Assert.Equal(Damage().carHealth, GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage").GetComponent<Slider>().value);
		Assert.Contains("Truck plays carhit", console.ToString());
		// At zero health the next hit wrecks the truck at once, while the failure message waits
		// about two seconds.
		Damage().carHealth = 0f;
		Hit();
		Assert.Equal(0f, engine.power);
		Assert.False(gm.Truck.GetComponent<AudioSource>().enabled);
		Run(2.1f);
		AssertFailed("The vehicle is totalled!");
	}

	[Fact]
	public void DamageRulesSlowHitsAndSmoke()
	{
		Engine.Frame(0.02f);
		Drive(3f);
		Hit();
		Assert.Equal(100f, Damage().carHealth);
		// At 60 health a hit lights light smoke front and back; at 40, heavy front smoke replaces
		// light front.
		Damage().carHealth = 60f;
		Hit();
		Assert.True(Damage().smokeLightFront.gameObject.activeSelf && Damage().smokeLightBack.gameObject.activeSelf);
		Assert.False(Damage().smokeHeavyFront.gameObject.activeSelf);
		Damage().carHealth = 40f;
		Hit();
		Assert.False(Damage().smokeLightFront.gameObject.activeSelf);
		Assert.True(Damage().smokeHeavyFront.gameObject.activeSelf && Damage().smokeLightBack.gameObject.activeSelf);
	}

	[Fact]
	public void DamageSliderIsFoundOnTheTruckStuffPath()
	{
		Transform carUI = GameObject.Find("UI/AllGameUI/Controls/CarUI").transform;
		// The damage slider is moved under a new TruckStuff object, and the hit must still update
		// it there.
		GameObject truckStuff = new GameObject("TruckStuff");
		truckStuff.transform.parent = carUI;
		carUI.Find("VehicleDamage").parent = truckStuff.transform;
		Engine.Frame(0.02f);
		Drive(10f);
		Hit();
		Assert.InRange(truckStuff.GetComponentInChildren<Slider>().value, 95f, 97f);
	}

	[Fact]
	public void TruckStopsThenFreezesAndStartsAgainAndTheDoorMoves()
	{
		Engine.Frame(0.02f);
		CustomTruckScript truck = gm.Truck.GetComponent<CustomTruckScript>();
		Rigidbody body = gm.Truck.GetComponent<Rigidbody>(), trailer = truck.truckTrailer.GetComponent<Rigidbody>();
		truck.StopTruck();
		Assert.Equal((0f, 2f), (engine.power, body.drag));
		// After 1.6 seconds the stop completes: the truck is frozen and kinematic with its
		// trailer, and drag is back to 0.
		Run(1.6f);
		Assert.Equal((RigidbodyConstraints.FreezeAll, 0f), (body.constraints, body.drag));
		Assert.True(body.isKinematic && trailer.isKinematic);
		truck.StartTruck();
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		Assert.False(body.isKinematic || trailer.isKinematic);
		Assert.Equal(100f, engine.power);
		truck.TrailerDoorOpen();
		Assert.True(truck.truckTrailer.GetComponent<Animator>().GetBool("TruckDoorOpen"));
		truck.TrailerDoorClose();
		Assert.False(truck.truckTrailer.GetComponent<Animator>().GetBool("TruckDoorOpen"));
	}
}
