using UnityEngine;

/// <summary>
/// Copies the virtual input axes into Player.movement while enabled; disabling it stops the player.
/// </summary>
[RequireComponent(typeof(Player))]
public class MobileControllerAdapter : MonoBehaviour {

	void Update() {
		GetComponent<Player>().movement = new Vector2(VirtualInput.GetAxis(VirtualInput.Axis.Horizontal), VirtualInput.GetAxis(VirtualInput.Axis.Vertical));
	}

	void OnDisable() {
		GetComponent<Player>().movement = Vector2.zero;
	}
}
