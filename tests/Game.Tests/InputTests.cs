using UnityEngine;
using Xunit;

// The touch rules the screens rest on: InputManager reads the Player's touches and casts them through
// the UI camera onto the buttons' colliders; ControlButton publishes the touched button's id.
public class InputTests : System.IDisposable
{
	GameObject screen;

	// What a test changed goes back, even when it fails.
	public void Dispose()
	{
		Object.DestroyImmediate(screen);
		InputManager.FlickEnable(true);
		InputManager.SetTouchDisableEx(new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, false);
		InputManager.SetTouchDisable(false);
	}

	// A UI camera as GL makes them and a 200 x 100 button (id 63) in the middle of the screen.
	void MakeButton(LAYER layer)
	{
		Singleton<InputManager>.GetInstance("InputManager").Init();
		GameObject root = new GameObject("Screen");
		Camera c = new GameObject("UiCamera").AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = 320f;
		c.farClipPlane = 10000f;
		c.cullingMask = 1 << (int)layer;
		c.transform.position = new Vector3(0f, 0f, -2000f);
		c.transform.parent = root.transform;

		GameObject btn = new GameObject("T_btn_ok");
		btn.layer = (int)layer;
		btn.transform.parent = root.transform;
		btn.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 10f);
		btn.AddComponent<ControlButton>().m_id = 63;
		screen = root;
	}

	// The Player's frames: touches come one step a frame.
	static void Step(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			PlayerLoop.Frame(1f / 30f);
		}
	}

	static void Tap(float x, float y)
	{
		Input.QueueTap(new Vector2(x, y));
	}

	[Fact]
	public void TapOnAButtonGivesItsIdOnRelease()
	{
		MakeButton(LAYER.UI);

		Tap(Screen.width / 2f, Screen.height / 2f);
		Step(1);
		Assert.True(InputManager.IsTouch());
		Assert.False(InputManager.IsRelease());
		Step(1);
		Assert.True(InputManager.IsRelease(true));
		Assert.Equal(63, InputManager.GetTouchBtnId());
		Step(1);
		Assert.Equal(0, InputManager.GetTouchBtnId());

		// A tap on empty space releases on nothing: id 0, the title's "tap to start".
		Tap(10f, 10f);
		Step(2);
		Assert.True(InputManager.IsRelease());
		Assert.False(InputManager.IsRelease(true));
		Assert.Equal(0, InputManager.GetTouchBtnId());
	}

	[Fact]
	public void QuickSlideIsAFlickInItsDirection()
	{
		MakeButton(LAYER.UI);

		Input.QueueSlide(new Vector2(800f, 320f), new Vector2(500f, 330f));
		Step(3);
		Assert.Equal(InputManager.FLICK_INPUT.LEFT, InputManager.GetFlick());
		// The slide started off the button, so it is no button's flick, and the slide is no tap.
		Assert.Equal(0, InputManager.GetFlickBtnId());
		Assert.False(InputManager.IsRelease(true) && InputManager.GetTouchBtnId() != 0);

		InputManager.FlickEnable(false);
		Input.QueueSlide(new Vector2(500f, 320f), new Vector2(800f, 320f));
		Step(3);
		Assert.Equal(InputManager.FLICK_INPUT.NONE, InputManager.GetFlick());
	}

	[Fact]
	public void WhileTouchIsOffOnlyTheExceptedLayersTakeATouch()
	{
		MakeButton(LAYER.USER_9);

		InputManager.SetTouchDisable(true);
		Tap(Screen.width / 2f, Screen.height / 2f);
		Step(2);
		Assert.False(InputManager.IsRelease(true));
		Assert.Equal(0, InputManager.GetTouchBtnId());

		InputManager.SetTouchDisableEx(new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, true);
		Tap(Screen.width / 2f, Screen.height / 2f);
		Step(2);
		Assert.Equal(63, InputManager.GetTouchBtnId());
	}
}
