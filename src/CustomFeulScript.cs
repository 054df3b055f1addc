/*
 * Drains fuel once per second in proportion to vehicle speed and shows it on a UI slider. Start
 * caches the engine and rigidbody, finds the slider if unassigned, then launches a looping
 * coroutine. On each pass the coroutine checks for empty fuel, blinks the petrol logo and plays a
 * warning at 20 or less, then subtracts the speed-based cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CustomFeulScript : MonoBehaviour
{

    public float multiplierFeul = 0.002f;
    public float feul = 100f;
    public Slider feulSlider;

    GasMotor vehicleEngine;
    Rigidbody vehicle;
    float  magnitudeSpeed;

    // Use this for initialization
    void Start()
    {
        vehicleEngine = gameObject.GetComponentInChildren<GasMotor>();
        vehicle = gameObject.GetComponent<Rigidbody>();
        if (feulSlider == null)
        {
            feulSlider = GameObject.Find("UI/Feul").gameObject.GetComponent<Slider>();
        }
        feulSlider.maxValue = 100f;
        feulSlider.value = feul;

        StartCoroutine("startFeulCalculation");
    }

    private IEnumerator startFeulCalculation()
    {
        while (true)
        {
            // At zero the engine and audio are cut and GameManager is notified; no yield break
            // follows, so the rest of this pass still runs.
            if (feul <= 0f)
            {
                vehicleEngine.power = 0f;
                gameObject.GetComponent<AudioSource>().enabled = false;
                Debug.Log("Vehicle is out of feul");
                GameObject.Find("GameManager").GetComponent<GameManager>().FeulDepleted();
                StopCoroutine("startFeulCalculation");
            }
            if (feul <= 20f){
                // Flipping the logo's active state every second makes it blink while fuel is low.
                feulSlider.transform.Find("PetrolLogo").gameObject.SetActive(!feulSlider.transform.Find("PetrolLogo").gameObject.activeInHierarchy);
                var petrolLowSFX = Resources.Load<AudioClip>("Audio/PetrolLow");
            gameObject.GetComponent<AudioSource>().PlayOneShot(petrolLowSFX);
            }
            else
            {
                feulSlider.transform.Find("PetrolLogo").gameObject.SetActive(true);
            }

            magnitudeSpeed = vehicle.velocity.magnitude;
            if (Mathf.Abs(magnitudeSpeed) >= 4f){
                // Example: at 10 m/s with the default multiplier, each one-second tick burns 0.02
                // fuel.
                feul -= multiplierFeul * Mathf.Abs(magnitudeSpeed);
                feulSlider.value = feul;    
            }
            else{
                feulSlider.value = feul;
            }
            yield return new WaitForSeconds(1f);
        }

    }
    

}
