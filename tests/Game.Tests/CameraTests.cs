using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The orbit camera of the garage, driven through the engine stand-in's frame loop.
/// </summary>
public class CameraTests : GameTest
{
	/// <summary>
	/// The 60 frames after the taps let the garage and its camera come up before
	/// CameraRotate.Instance is read.
	/// </summary>
	static CameraRotate Garage()
	{
		StartGame();
		Tap("buy");
		Tap("yes");
		Tap("main_garage");
		Engine.Frames(60);
		return CameraRotate.Instance;
	}

	/// <summary>
	/// As the player's drag: a press on empty space, the mouse moved over ten frames, released.
	/// </summary>
	static void Drag(float dx, float dy)
	{
		// The press on null comes before the mouse button goes down, so the camera sees a drag
		// that began on no control.
		UIManager.instance.Press(null);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		for (int i = 0; i < 10; i++)
		{
			// Ten frames at dx/100 add up to an axis input of dx; for example, Drag(200, 0) feeds
			// Mouse X = 2 on each frame.
			Input.SetAxis("Mouse X", dx / 100f);
			Input.SetAxis("Mouse Y", dy / 100f);
			Engine.Frame();
		}
		Input.SetMouseButton(0, false);
		// The axes go back to zero so that later frames add no input.
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 0);
		UIManager.instance.Release(null);
	}

	[Fact]
	public void DragOrbitsUnlessAControlWasPressedOrRotationIsBlocked()
	{
		CameraRotate cam = Garage();
		float x = cam.x;
		Drag(200, 0);
		Assert.True(cam.x > x + 10);
		Assert.Equal(cam.x, cam.transform.eulerAngles.y, 0.5f);
		// A drag far past the limit must leave y clamped at yMaxLimit.
		Drag(0, -5000);
		Assert.Equal(cam.yMaxLimit, cam.y);
		Engine.Frames(120);
		// With a control pressed, holding the button and moving Mouse X for five frames must
		// neither allow rotation nor move x.
		UIManager.instance.Press(UIManager.FindControl("engine"));
		x = cam.x;
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 2);
		Engine.Frames(5);
		Input.SetMouseButton(0, false);
		Assert.False(cam.allowRotation);
		Assert.Equal(x, cam.x, 0.01f);
		cam.blockRotation = true;
		Drag(200, 0);
		Assert.True(cam.allowRotation);
		Assert.Equal(x, cam.x, 0.01f);
	}

	[Fact]
	public void ReleasedCameraCoastsSlowsEasesAndWorksWhilePaused()
	{
		CameraRotate cam = Garage();
		Drag(200, 0);
		float x = cam.x;
		Engine.Frames(10);
		float coast = cam.x - x;
		Assert.True(coast > 0);
		Engine.Frames(300);
		x = cam.x;
		Engine.Frames(10);
		Assert.True(cam.x - x < coast / 10);
		cam.useIdealYAngle = true;
		cam.idealYAngle = 30;
		cam.selectedCamera.fieldOfView = 20;
		Engine.Frames(300);
		Assert.Equal(30, cam.y, 0.5f);
		Assert.Equal(cam.defaultFov, cam.selectedCamera.fieldOfView, 0.1f);
		cam.autoRotate = true;
		cam.rotateXSpeed = 0.1f;
		cam.rotateYSpeed = 0;
		cam.useIdealYAngle = false;
		x = cam.x;
		Engine.Frames(60);
		Assert.True(cam.x > x + 6);
		Assert.Equal(30, cam.y, 0.5f);
		cam.autoRotate = false;
		Engine.Frames(300);
		// At timeScale 0 the camera's own deltaTime stays 0.02, so a drag while the game is paused
		// still turns the camera.
		Time.timeScale = 0;
		x = cam.x;
		Drag(200, 0);
		Assert.Equal(0.02f, cam.deltaTime);
		Assert.True(cam.x > x + 10);
	}

	[Fact]
	public void ZoomTargetsThePartAndOrbitRestores()
	{
		CameraRotate cam = Garage();
		float distance = cam.distance;
		Transform target = cam.target;
		Tap("engine");
		Assert.Equal(CameraRotateState.Zoom, cam.State);
		TruckUpgrade part = cam.currentUpgrade;
		Assert.Same(part.cameraTarget, cam.target);
		// x is checked only when the part sets a starting rotation; Vector2 == compares within
		// 1e-5.
		if (part.startingRotation != Vector2.zero) Assert.Equal(part.startingRotation.x, cam.x);
		float zoomed = cam.distance;
		cam.ChangeMode(CameraRotateState.Zoom, part);
		Assert.Equal(zoomed, cam.distance);
		float xSpeed = cam.xSpeed;
		TruckUpgrade other = Generator.Trucks.PlayerTruck.TruckUpgrades.upgrades.First(u => u != part);
		cam.ChangeMode(CameraRotateState.Zoom, other);
		Assert.Same(other.cameraTarget, cam.target);
		Assert.Equal(xSpeed, cam.xSpeed);
		cam.ChangeMode(CameraRotateState.Orbit, null);
		Assert.Equal(distance, cam.distance);
		Assert.Same(target, cam.target);
		Assert.Equal(xSpeed / 5f, cam.xSpeed);
		Assert.Equal(0, cam.x);
		Assert.Equal(4, cam.y);
	}

	[Fact]
	public void StopHaltsForASecondAndAHalfAndSetAngleShowsAtOnce()
	{
		CameraRotate cam = Garage();
		cam.Stop();
		Engine.Frames(60);
		// After the second Stop, 60 frames and a drag pass with x unchanged; 40 frames later the
		// same drag turns the camera.
		cam.Stop();
		Engine.Frames(60);
		float x = cam.x;
		Drag(200, 0);
		Assert.Equal(x, cam.x);
		Engine.Frames(40);
		Drag(200, 0);
		Assert.True(cam.x > x + 10);
		Engine.Frames(200);
		cam.SetAngle(90, 10);
		Assert.Equal(90, cam.transform.eulerAngles.y, 0.1f);
		Assert.Equal(10, cam.transform.eulerAngles.x, 0.1f);
		cam.Stop();
		Tap("back");
		Engine.Frames(120);
		Assert.True(cam == null);
	}
}
