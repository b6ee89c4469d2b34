/*
 * Makes the camera follow the car. Each frame it aims at cameraTarget and eases toward
 * playerCameraPos, or toward deadCameraPosition while CarRemote.isDead is set. While dead, a touch
 * on the Restart object or the R key clears the dead flag and the score, and every second restart
 * also tries to show an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CameraScript : MonoBehaviour
{
    public Transform cameraTarget;
    public Transform playerCameraPos;
    public Transform deadCameraPosition;
    /// <summary>
    /// SmoothDamp's running velocity, shared by both branches so the camera keeps its motion when
    /// it switches target positions.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    public float smoothTime = .3F;
    private RaycastHit hit;
    public int reklamsayaci;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        transform.LookAt(cameraTarget);

        if (CarRemote.isDead == true)
        {
            transform.position = Vector3.SmoothDamp(transform.position, deadCameraPosition.position, ref velocity, smoothTime);
            
            if (Input.touchCount > 0)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit))
                {
                    // Only a touch in its Began phase counts, so a finger held on the Restart
                    // object restarts once rather than every frame.
                    if (hit.transform.name == "Restart" && Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        reklamsayaci++;
                        // Starting at 0, the first restart makes it 1 and shows no ad; the second
                        // makes it 2, shows the ad and resets it to 0.
                        if (reklamsayaci == 2)
                        {
                            ShowAd();
                            reklamsayaci = 0;
                        }

                        // Clearing the static flag lets CarRemote and WorldRotate resume on their
                        // next Update.
                        CarRemote.isDead = false;
                        CarRemote.Score = 0;
                    }
                }

            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                reklamsayaci++;
                if (reklamsayaci == 2)
                {
                    ShowAd();
                    reklamsayaci = 0;
                }
            
                CarRemote.isDead = false;
                CarRemote.Score = 0;
            }

        }
        else
        {
            transform.position = Vector3.SmoothDamp(transform.position, playerCameraPos.position, ref velocity, smoothTime);


        }
    }
    public void ShowAd()
    {
        // If no ad is ready nothing is shown, but the caller still resets the counter.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
