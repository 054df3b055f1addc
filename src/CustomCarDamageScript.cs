/*
 * Tracks vehicle health, lowers it on hard hits against Environment-tagged colliders, mirrors it
 * to a UI slider and switches smoke effects as it falls. Start caches the engine and rigidbody and
 * finds the slider if none was assigned. Each Environment collision plays a hit sound. It then
 * either applies damage scaled by speed or, once health is at or below zero, cuts engine power and
 * reports the wreck to the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomCarDamageScript : MonoBehaviour {

    public float carHealth = 100f;
    public Slider healthSlider;
    public ParticleSystem smokeLightFront, smokeLightBack;
    public ParticleSystem smokeHeavyFront;

    GasMotor vehicleEngine;
    Rigidbody vehicle;
    float prevSpeed, magnitudeSpeed;

    // Use this for initialization
    void Start () {
        vehicleEngine = gameObject.GetComponentInChildren<GasMotor>();
        vehicle = GetComponent<Rigidbody>();
        if (healthSlider == null)
        {
            // Uses the first slider path if it resolves, otherwise the one under TruckStuff.
            healthSlider = GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage") != null ? GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage").gameObject.GetComponent<Slider>() : GameObject.Find("UI/AllGameUI/Controls/CarUI/TruckStuff/VehicleDamage").gameObject.GetComponent<Slider>();
        }
        healthSlider.maxValue = 100f;
        healthSlider.value = carHealth;
    }

    void OnCollisionEnter(Collision coll){
        if(coll.collider.gameObject.CompareTag("Environment")){
            // Volume is dropped to 0.1 for the hit clip and set back to 1 right after.
            gameObject.GetComponent<AudioSource>().volume = 0.1f;
            gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
            var hitSFX = Resources.Load<AudioClip>("Audio/carhit");
            gameObject.GetComponent<AudioSource>().PlayOneShot(hitSFX);
            gameObject.GetComponent<AudioSource>().volume = 1f;
            // The totalled check runs before damage is applied, so health reaching zero is
            // reported on the next Environment collision, not the one that caused it.
            if (carHealth <= 0f )
            {
                vehicleEngine.power = 0f;
                gameObject.GetComponent<AudioSource>().enabled = false;
                GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().VanTotalled();
                Debug.Log("Totaled!");
            }
            else{
                    magnitudeSpeed = vehicle.velocity.magnitude;
                    if (Mathf.Abs(magnitudeSpeed) >= 4f){
                        // Example: a hit at 10 m/s removes between 3 and 5 health, while hits
                        // below 4 m/s cost nothing.
                        carHealth -= Random.Range(0.3f, 0.5f) * Mathf.Abs(magnitudeSpeed);
                        healthSlider.value = carHealth;    
                    }
                }
            

            // Between 40 and 65 both light smokes show. At 40 or below the front light smoke is
            // swapped for heavy smoke, and the back light smoke is left as it was.
            if (carHealth < 65f && carHealth > 40f)
            {
                smokeLightFront.gameObject.SetActive(true);
                smokeLightBack.gameObject.SetActive(true);
            }
            else if (carHealth <= 40f)
            {
                smokeLightFront.gameObject.SetActive(false);
                smokeHeavyFront.gameObject.SetActive(true);
            }
        }
    }
}
