using UnityEngine;

public class script_CameraFollow : MonoBehaviour {

    // True while the camera shakes; calcScore counts no score then.
    public bool isShaking;
}
