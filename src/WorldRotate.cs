/*
 * Spins this object each frame about the axes weighted by xRot, yRot and zRot while the car is
 * alive. The speed rises over time and is restored to its starting value once CarRemote.isDead is
 * set.
 */
using UnityEngine;

public class WorldRotate : MonoBehaviour {
    public float defaultRotSpeed;
    public int xRot;
    public int yRot;
    public int zRot;
    public float rotateSpeed = 5f;
    public float firstLimit = 250f;
    public float secondLimit = 350f;

    // Start is called before the first frame update
    void Start()
    {
        // Captures the inspector's starting speed so it can be restored after each death.
        defaultRotSpeed = rotateSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (CarRemote.isDead == false)
        {
            transform.eulerAngles += new Vector3(rotateSpeed * Time.deltaTime * xRot, 
                rotateSpeed *  Time.deltaTime *yRot, 
                rotateSpeed * Time.deltaTime * zRot);
            
            // The speed grows by 1 per second until firstLimit, then a quarter as fast until
            // secondLimit, then stays fixed. From the defaults, going from 5 to 250 takes 245
            // seconds.
            if (rotateSpeed < firstLimit)
            {
                rotateSpeed += Time.deltaTime;
            }

            else if (rotateSpeed < secondLimit && rotateSpeed > firstLimit -1)
            {
                rotateSpeed += Time.deltaTime / 4f;
            }
        }
        else
        {
            rotateSpeed = defaultRotSpeed;
        }
    }
}
