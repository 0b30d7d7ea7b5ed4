using UnityEngine;

public class script_dotChooser : MonoBehaviour {

    // The multiplier each dot starts a round with, by the index saved as "selectedDot".
    public float[] dotsConfig;
}
