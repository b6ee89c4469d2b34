/*
 * Steers the car sideways from touch or arrow keys with the same accumulate-and-drain scheme,
 * clamped to x between -4 and 4. Unlike CarRemote, it runs every frame with no death check and has
 * no collision or score handling. It uses smaller tilt and yaw factors.
 */
using UnityEngine;
using UnityEngine.UI;

public class carRemoteOld : MonoBehaviour
{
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
    public float TransPosX;
    // Start is called before the first frame update
    void Start()
    {
        screenWidth =Screen.width;
        // Baseline yaw that the steering offset is added to.
        firsty = transform.eulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        // X movement during the previous frame, measured before this frame's move.
        horizSpeed = transform.position.x - lastX;
        lastX = transform.position.x;
        if (Input.touchCount > 0)
        {
            touchX = Input.GetTouch(0).position.x;
        }
        else
        {
            // With no touch the midpoint matches neither side, leaving only the arrow keys.
            touchX = screenWidth/2;
        }

        if (touchX < screenWidth/2 || Input.GetKey(KeyCode.LeftArrow))
        {
            goleft = goleft+(Time.deltaTime*moveSpeed);
        }
        else if (goleft>0)
        {
            // On release each side drains at 14 per second, so 2.8 takes 0.2 s to reach 0, and it
            // is zeroed once it is no longer positive.
            goleft = goleft-(Time.deltaTime*14);
        }
        else
        {
            goleft = 0;
        }

        if (touchX > screenWidth/2 || Input.GetKey(KeyCode.RightArrow))
        {
            goright =goright+(Time.deltaTime*moveSpeed);
        }
        else if (goright>0)
        {
            goright = goright-(Time.deltaTime*14);
        }
        else
        {
            goright = 0;
        }

        totalrightleft = goright - goleft;
        // Movement is applied only inside the band; any overshoot is clamped below, and both
        // accumulators are zeroed at the wall.
        if (transform.position.x <=4 && transform.position.x >= -4)
        {
            transform.position +=   new Vector3(totalrightleft*moveSpeed *Time.deltaTime, 0,0);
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
        
        
        // A 0.1 unit frame move gives 3° of roll and 1.5° of yaw on top of the baseline.
        carRotTrans.eulerAngles = new Vector3(carRotTrans.eulerAngles.x, carRotTrans.eulerAngles.y, horizSpeed * 30);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, firsty + (horizSpeed * 15), transform.eulerAngles.z);

    }
}
