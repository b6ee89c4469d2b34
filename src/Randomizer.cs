using UnityEngine;

public class Randomizer : MonoBehaviour
{
    private Vector3 parentPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// When a car tagged "OtherCars" touches this trigger, its parent gets a new random x in the
    /// lane.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "OtherCars")
        {
            var parentCar = coll.transform.parent;
 
            // Integer Random.Range excludes the max, so x is one of -5 to 4.
            parentCar.transform.position =
                new Vector3(Random.Range(-5, 5), parentCar.transform.position.y, parentCar.transform.position.z);
        }
    }
}
