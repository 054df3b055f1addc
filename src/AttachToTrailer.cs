/*
 * Parents this object to the spawned animal trailer and snaps it to the trailer's origin, or, for
 * ObjectWaypoint, to a set offset and rotation.
 */
using UnityEngine;

public class AttachToTrailer : MonoBehaviour
{

    private GameObject truckTrailer;
    // Start is called before the first frame update
    void Start()
    {
        Attach();
    }
    public void Attach()
    {
        // Throws if no trailer clone exists yet, so this needs the trailer already spawned.
        truckTrailer = GameObject.Find("AnimalTrailer(Clone)").gameObject;
        gameObject.transform.parent = truckTrailer.transform;
        if(!gameObject.name.Equals("ObjectWaypoint"))
        {
            gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -90f, 0f));
        }
        

    }
}
