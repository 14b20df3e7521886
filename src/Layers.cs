/*
 * Holds the layer index used for fire objects as a static value.
 */
using UnityEngine;

public class Layers : MonoBehaviour {

	public static int FIRE = 9;
}
