using UnityEngine;

//this is the custom class for audio
public class AutoAudio : MonoBehaviour
{

}
