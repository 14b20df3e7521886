/*
 * Feeds simulated keys, clicks, touches and joystick drags through each kind of on-screen control,
 * then checks the movement vector that reaches Player. Open resets the engine and sets up an
 * orthographic UI camera so screen and world coordinates coincide. It then adds the adapter, whose
 * object also carries the Player the tests read. Button places an 80-unit collider where Mouse can
 * hit it. Mouse sets the pointer and button state and steps twice before anything is asserted.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Keys, on-screen buttons and joysticks -> VirtualInput -> MobileControllerAdapter -> Player.movement.
public class InputTests
{
	static Player Open()
	{
		EngineHost.Reset();
		// The NGUI camera: orthographic, a world unit a pixel, so screen (x, y) is world (x, y).
		Camera cam = new GameObject("ui camera").AddComponent<UICamera>().GetComponent<Camera>();
		cam.orthographic = true;
		// Size 360 with the camera at y = 360 makes the view span y 0 to 720, matching screen
		// pixels.
		cam.orthographicSize = 360;
		cam.transform.position = new Vector3(640, 360, -10);
		return new GameObject("player").AddComponent<MobileControllerAdapter>().GetComponent<Player>();
	}

	/// <summary>
	/// Centres the button at (x, 100), so a click anywhere within 40 units of that point lands on
	/// it.
	/// </summary>
	static T Button<T>(float x) where T : Component
	{
		GameObject b = new GameObject("button");
		b.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		b.transform.position = new Vector3(x, 100, 0);
		return b.AddComponent<T>();
	}

	static void Mouse(float x, float y, bool down)
	{
		EngineHost.SetMousePosition(new Vector3(x, y, 0));
		EngineHost.SetMouseButton(0, down);
		EngineHost.Step(2);
	}

	[Fact]
	public void KeysAndHeldButtonsDriveThePlayer()
	{
		Player player = Open();
		VirtualController vc = new GameObject("controls").AddComponent<VirtualController>();
		vc.gasButton = Button<NGUIPressListener>(100);
		vc.breakButton = Button<NGUIPressListener>(200);
		vc.steerLeftButton = Button<NGUIPressListener>(300);
		vc.steerRightButton = Button<NGUIPressListener>(400);
		EngineHost.SetAxis("Throttle", 1);
		EngineHost.SetAxis("Horizontal", 0.5f);
		// The axes give (0.5, 1), but holding the brake overrides throttle to -1 and keeps the
		// steering at 0.5. Holding steer-left instead gives (-1, 1), with throttle back from the
		// axis.
		Mouse(200, 100, true);
		Assert.Equal(new Vector2(0.5f, -1), player.movement);
		Mouse(200, 100, false);
		Mouse(300, 100, true);
		Assert.Equal(new Vector2(-1, 1), player.movement);
		// SwitchSiren flips the siren rather than setting it, so the state is read first.
		bool siren = VirtualInput.GetButton(VirtualInput.Button.Siren);
		vc.SwitchSiren();
		Assert.Equal(!siren, VirtualInput.GetButton(VirtualInput.Button.Siren));
		// Disabling the adapter zeroes movement within two steps.
		player.GetComponent<MobileControllerAdapter>().enabled = false;
		EngineHost.Step(2);
		Assert.Equal(Vector2.zero, player.movement);
		// A keyboard button stays down in VirtualInput for every physics step it is held.
		new GameObject("keys").AddComponent<KeyboardController>();
		// Holding Fire1 appears in VirtualInput as the Right button.
		EngineHost.SetButton("Fire1", true);
		EngineHost.Step(2);
		Assert.True(VirtualInput.GetButton(VirtualInput.Button.Right));
	}

	[Fact]
	public void MovementButtonHoldsItsAxisUntilReleased()
	{
		Player player = Open();
		// A Negative movement button forces the vertical axis to -1 while pressed, overriding the
		// 0.3 from the axis, which returns on release.
		Button<MovementButton>(100).sign = DirectionSign.Negative;
		EngineHost.SetAxis("Vertical", 0.3f);
		Mouse(100, 100, true);
		Assert.Equal(-1, player.movement.y);
		Mouse(100, 100, false);
		Assert.Equal(0.3f, player.movement.y);
	}

	[Theory]
	[InlineData(0, -1, 0)]
	[InlineData(1, 1, 0)]
	[InlineData(2, 0, 1)]
	[InlineData(3, 0, -1)]
	public void TintedButtonsSteerAndForwardIsPositive(int pressed, float x, float y)
	{
		// Left, right, forward and backward sit at x = 100, 200, 300 and 400. Pressing index i
		// clicks 100 + 100 i and yields (-1, 0), (1, 0), (0, 1) or (0, -1), and the release
		// returns movement to zero.
		Player player = Open();
		UIButton[] b = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			b[i] = Button<UIButton>(100 + 100 * i);
			b[i].gameObject.AddComponent<UITexture>();
		}
		JoystickAndButtonController c = new GameObject("pad").AddComponent<JoystickAndButtonController>();
		c.leftButton = b[0]; c.rightButton = b[1]; c.forwardButton = b[2]; c.backwardButton = b[3];
		Mouse(100 + 100 * pressed, 100, true);
		Assert.Equal(new Vector2(x, y), player.movement);
		Mouse(100 + 100 * pressed, 100, false);
		Assert.Equal(Vector2.zero, player.movement);
	}

	// The NGUI joystick centred at screen (100, 100), radius 50.
	static TouchJoystick Joystick()
	{
		// Building the joystick inactive and activating it only after back and thumb are assigned
		// means its enable-time code already sees both widgets.
		GameObject j = new GameObject("joystick");
		j.SetActive(false);
		j.transform.position = new Vector3(100, 100, -10);
		TouchJoystick ngui = j.AddComponent<TouchJoystick>();
		ngui.back = j.AddComponent<UIWidget>();
		ngui.thumb = new GameObject("thumb").AddComponent<UIWidget>();
		j.SetActive(true);
		return ngui;
	}

	[Fact]
	public void JoysticksClampTheThumbAndTheAxisToTheirRadius()
	{
		Player player = Open();
		TouchJoystick ngui = Joystick();
		GameObject canvas = new GameObject("canvas");
		canvas.AddComponent<Canvas>().scaleFactor = 2;
		GameObject back = new GameObject("back");
		back.transform.parent = canvas.transform;
		TouchJoystickU5 u5 = back.AddComponent<TouchJoystickU5>();
		u5.back = back.AddComponent<RectTransform>();
		u5.thumb = new GameObject("thumb").AddComponent<Button>();
		u5.thumb.transform.position = new Vector3(160, 180, 0);
		EngineHost.Step();
		ngui.OnThumbPress();
		EngineHost.SetMousePosition(new Vector3(160, 180, 0));
		EngineHost.Step(2);
		// The pointer at (160, 180) is 60 right and 80 up from the centre, 100 units away. The
		// thumb is pulled back along that line to radius 50 at (30, 40), and the axis reads (0.6,
		// 0.8).
		Assert.Equal(new Vector3(30, 40, 0), ngui.thumb.transform.localPosition);
		Assert.Equal(new Vector2(0.6f, 0.8f), player.movement);
		// The first joystick is switched off so that only the canvas joystick writes movement from
		// here on.
		ngui.gameObject.SetActive(false);
		u5.OnThumbPress();
		EngineHost.SetMousePosition(new Vector3(160, 480, 0));
		EngineHost.Step(2);
		// From the thumb's rest at (160, 180), a pointer 300 units higher is clamped to 100 units
		// higher, and the axis is a full (0, 1). The release snaps the thumb back and zeroes
		// movement.
		Assert.Equal(new Vector3(160, 280, 0), u5.thumb.transform.position);
		Assert.Equal(new Vector2(0, 1), player.movement);
		u5.OnThumbRelease();
		EngineHost.Step();
		Assert.Equal(new Vector3(160, 180, 0), u5.thumb.transform.position);
		Assert.Equal(Vector2.zero, player.movement);
	}

	/// <summary>
	/// Finger 1 at (125, 140) is offset (25, 40), about 47 units and so inside radius 50, giving
	/// (0.5, 0.8). When finger 0 lifts, the drag moves to the first touch slot, yet the joystick
	/// keeps reading finger 1 and movement is unchanged.
	/// </summary>
	[Fact]
	public void JoystickFollowsItsFingerWhenAnEarlierFingerLifts()
	{
		Player player = Open();
		TouchJoystick ngui = Joystick();
		Touch held = new Touch { fingerId = 0, position = new Vector2(600, 300) };
		Touch drag = new Touch { fingerId = 1, position = new Vector2(125, 140) };
		EngineHost.SetTouches(held, drag);
		EngineHost.Step();
		ngui.OnThumbPress();
		EngineHost.Step(2);
		Assert.Equal(new Vector2(0.5f, 0.8f), player.movement);
		EngineHost.SetTouches(drag);
		EngineHost.Step(2);
		Assert.Equal(new Vector2(0.5f, 0.8f), player.movement);
	}
}
