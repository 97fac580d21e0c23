/*
 * Slides the camera one unit along x or z each time NextStep is called, taking the direction from
 * Control.instance.Naprav: 1 is +x, 2 is −x, 3 is +z and 4 is −z. Any other value leaves the
 * target unchanged. Update then interpolates toward the target.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    Vector3 OriginalPos, CameraNext_Step;
    public float t;
    void Start()
    {
        instance = this;
        OriginalPos = transform.position;
        CameraNext_Step = transform.position;
    }

    public static CameraManager instance { get; set; }

    public void NextStep()
    {
        if (Control.instance.Naprav == 1)
        {
            // The target is relative to the current position, so a call made mid-slide starts from
            // wherever the camera is now.
            CameraNext_Step = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
            OriginalPos = transform.position;
        }
        else if (Control.instance.Naprav == 2)
        {
            CameraNext_Step = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
            OriginalPos = transform.position;
        }
        else if (Control.instance.Naprav == 3)
        {
            CameraNext_Step = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
            OriginalPos = transform.position;
        }
        else if (Control.instance.Naprav == 4)
        {
            CameraNext_Step = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
            OriginalPos = transform.position;
        }

    }

    private void Update()
    {
        // Once OriginalPos catches up with the target, the camera stops moving until NextStep sets
        // a new target.
        if (OriginalPos != CameraNext_Step)
        {
            transform.position = Vector3.Lerp(OriginalPos, CameraNext_Step, t); 
            if (t > 1)
            {
                t = 0;
                OriginalPos = transform.position;
            }
            // t grows by 3 per second, so at 60 fps it rises by about 0.05 a frame and passes 1
            // after about 21 frames.
            t += 3* Time.deltaTime;
        }
    }
}
