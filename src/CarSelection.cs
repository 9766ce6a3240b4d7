/*
 * Holds one static car name, player_car, shared by every script.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {
	public static string player_car;
}
