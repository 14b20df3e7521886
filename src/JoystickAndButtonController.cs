/*
 * Each physics step, this treats each of the four on-screen buttons as pressed when its texture
 * colour equals its pressed colour, and writes the results to the horizontal and vertical virtual
 * axes.
 */
using UnityEngine;

public class JoystickAndButtonController : MonoBehaviour {
	public UIButton leftButton;
	public UIButton rightButton;
	public UIButton forwardButton;
	public UIButton backwardButton;

	void FixedUpdate () {
		float xLeft =  0;
		float xRight = 0;

		float yUp = 0;
		float yDown = 0;
		// Pressing right sets xLeft, so right alone gives a horizontal value of +1, left alone
		// gives -1, and both together give 0.
		if (rightButton != null && rightButton.GetComponent<UITexture>().color == rightButton.pressed) {
			xLeft = 1;
		}

		if (leftButton != null && leftButton.GetComponent<UITexture>().color == leftButton.pressed) {
			xRight = 1;
		}

		if (forwardButton != null && forwardButton.GetComponent<UITexture>().color == forwardButton.pressed) {
			yDown = 1;
		}

		if (backwardButton != null && backwardButton.GetComponent<UITexture>().color == backwardButton.pressed) {
			yUp = 1;
		}

		// An axis is written only when both buttons of its pair are assigned; otherwise this code
		// leaves it alone.
		if (leftButton != null && rightButton != null) {
			VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, xLeft-xRight);
		}

		if (forwardButton != null && backwardButton != null) {
			// Forward alone gives +1, backward alone -1, as every other controller.
			VirtualInput.SetAxis(VirtualInput.Axis.Vertical, yDown-yUp);
		}
	}
}
