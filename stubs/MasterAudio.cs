// Stand-in for the MasterAudio plug-in: only the two volume settings a level sets; no sound is played.
using UnityEngine;

public class MasterAudio : MonoBehaviour {
	public static float MasterVolumeLevel;
	public static float PlaylistMasterVolume;
}
