/*
 * Steers the player's car sideways from the touch position or the arrow keys and keeps its x
 * between -4 and 4. It tilts and yaws the car by its sideways speed. On trigger contact it either
 * sets the static isDead flag or raises the static Score, and the camera, UI and world-rotation
 * scripts read both values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarRemote : MonoBehaviour
{
    /// <summary>
    /// Both fields are static, so they are shared across scripts, and CameraScript resets both on
    /// restart.
    /// </summary>
    public static bool isDead;
    public static int Score;
    public Text xpos;
    public Text ypos;
    public float screenWidth;
    public float touchX;
    public float carRot;
    public Transform carRotTrans;
    public float firsty;
    public float moveSpeed = 5f;
    public float horizSpeed;
    public float lastX;
    public float goleft;
    public float goright;
    public float totalrightleft;
    public GameObject crashParticle;

    // Start is called before the first frame update
    void Start()
    {
        screenWidth = Screen.width;
        // Baseline yaw, so the steering yaw is added to this value instead of accumulating.
        firsty = transform.eulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDead == false)
        {
            // Measures x movement over the previous frame, taken before this frame's move, and
            // drives the tilt below.
            horizSpeed = transform.position.x - lastX;
            lastX = transform.position.x;
            if (Input.touchCount > 0)
            {
                touchX = Input.GetTouch(0).position.x;
            }
            else
            {
                // With no touch, the midpoint fails both strict comparisons, so only the keys
                // steer.
                touchX = screenWidth / 2;
            }

            if (touchX < screenWidth / 2 || Input.GetKey(KeyCode.LeftArrow))
            {
                // Each side builds up at moveSpeed per second while held and drains at 14 per
                // second when released, then snaps to 0. Holding left for 0.5 s at moveSpeed 5
                // gives goleft 2.5, moving x by -12.5 units per second.
                goleft = goleft + (Time.deltaTime * moveSpeed);
            }
            else if (goleft > 0)
            {
                goleft = goleft - (Time.deltaTime * 14);
            }
            else
            {
                goleft = 0;
            }

            if (touchX > screenWidth / 2 || Input.GetKey(KeyCode.RightArrow))
            {
                goright = goright + (Time.deltaTime * moveSpeed);
            }
            else if (goright > 0)
            {
                goright = goright - (Time.deltaTime * 14);
            }
            else
            {
                goright = 0;
            }

            totalrightleft = goright - goleft;
            // A step taken inside the band can overshoot past ±4. The checks below then clamp to
            // the edge and zero both accumulators, so steering restarts from rest.
            if (transform.position.x <= 4 && transform.position.x >= -4)
            {
                transform.position += new Vector3(totalrightleft * moveSpeed * Time.deltaTime, 0, 0);
            }
            if (transform.position.x > 4)
            {
                transform.position = new Vector3(4, transform.position.y, transform.position.z);
                goleft = 0;
                goright = 0;
            }
            if (transform.position.x < -4)
            {
                transform.position = new Vector3(-4, transform.position.y, transform.position.z);
                goleft = 0;
                goright = 0;
            }


            // Moving 0.1 units in a frame gives 5° of roll and 3.5° of extra yaw.
            carRotTrans.eulerAngles = new Vector3(carRotTrans.eulerAngles.x, carRotTrans.eulerAngles.y, horizSpeed * 50);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, firsty + (horizSpeed * 35),
                transform.eulerAngles.z);
        }
    }
    void OnTriggerEnter(Collider coll) { 
        if (coll.tag == "OtherCars"){ 
            Debug.Log("çarpti");
            // The crash effect spawns 2 up and 3 forward in world space from the car.
            Instantiate(crashParticle, transform.position+new Vector3(0,2,3), transform.rotation);
            // Setting this stops steering here and the world spin until a restart clears it.
            isDead = true;
        }
        
        else if (coll.tag == "AddScore"){ 
            // Score rises once per AddScore trigger entered.
            Score++;
            Debug.Log(Score);
        } 
    }
}
