/*
 * Counts the static timeLeft down from levelTime once GameStart is set, calling Timeup on this
 * object's CarGameplay while it sits at zero.
 */
using UnityEngine;

public class timer : MonoBehaviour {
	public static float timeLeft;
	public float levelTime = 120;

	void Start () {
		timeLeft = levelTime;
	}

	void Update () {
		if (CarGameplay.GameStart){
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0){
				timeLeft = 0;
				gameObject.GetComponent<CarGameplay>().Timeup();
			}
		}
	}
}
