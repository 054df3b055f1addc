/*
 * Halts and resumes the truck and opens or closes the trailer door through its Animator. Start
 * caches the rigidbody, engine and spawned trailer. StopTruck saves and zeroes engine power, then
 * freezes truck and trailer after a 1.5 second high-drag coast. StartTruck unfreezes both and
 * restores the saved power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomTruckScript : MonoBehaviour {

    public GameManager gm;
    public GameObject truckTrailer;

    Rigidbody rb;
    GasMotor engine;
    Animator anim;

    float enginePower;
    GameObject backSlope;
    // Use this for initialization
    void Start () {
        rb = gameObject.GetComponent<Rigidbody>();
        engine = gameObject.GetComponentInChildren<GasMotor>();
        truckTrailer = GameObject.Find("AnimalTrailer(Clone)").gameObject;
        if (gm == null)
        {
            gm = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        }
    }

    public void StopTruck()
    {
        Debug.Log("Truck should stop");
        enginePower = engine.power;
        engine.power = 0f;
        StartCoroutine(WaitAndFreeze());
    }

    IEnumerator WaitAndFreeze()
    {
        // The previous drag is restored once frozen, so the value 2 only acts during the coast.
        float drag = rb.drag;
        rb.drag = 2f;
        yield return new WaitForSeconds(1.5f);
        rb.constraints = RigidbodyConstraints.FreezeAll;
        rb.drag = drag;
        rb.isKinematic = true;
        truckTrailer.GetComponent<Rigidbody>().isKinematic = true;
    }
    /// <summary>
    /// If called within 1.5 s of StopTruck, the pending WaitAndFreeze still freezes the truck
    /// afterwards.
    /// </summary>
    public void StartTruck()
    {
        rb.constraints = RigidbodyConstraints.None;
        rb.isKinematic = false;
        truckTrailer.GetComponent<Rigidbody>().isKinematic = false;
        Debug.Log(enginePower);
        // Without a prior StopTruck, enginePower is still 0 and the truck is left with no power.
        engine.power = enginePower;
    }

    public void TrailerDoorOpen()
    {
        Debug.Log("Trailer door should open");
        truckTrailer.GetComponent<Animator>().SetBool("TruckDoorOpen", true);

    }

    public void TrailerDoorClose()
    {
        Debug.Log("Trailer door should close");
        truckTrailer.GetComponent<Animator>().SetBool("TruckDoorOpen", false);

    }




}
