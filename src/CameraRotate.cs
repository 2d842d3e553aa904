/*
 * Orbits the camera around `target` each LateUpdate, using Euler angles `x` and `y` and a
 * `distance`. Mouse drags set per-frame "friction" values, and after release these carry on as
 * momentum that decays, or eases toward an auto-rotation speed. ChangeMode zooms onto an upgrade's
 * camera target, saving the orbit settings and restoring them when leaving Zoom. Stop freezes all
 * movement for 1.5 seconds through a tagged `Delayed` callback. A UI pointer listener decides
 * whether a press may rotate, and the static instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class CameraRotate : CameraBase
{
    public delegate void OnSwipe(float inputX, float inputY);

    public OnSwipe onSwipe;

    private float upgradeDistance;
    private float startingDistance;
    
    private CameraRotateState cameraState;
    public TruckUpgrade currentUpgrade;
    private Rect cameraRect;

    public float slowDownX = 0.5f;
    public float slowDownY = 0.5f;
    public float x;
    public float y;
    public float rotateXSpeed;
    public float rotateYSpeed;
    public float idealYAngle;
    public bool useIdealYAngle;
    public float distanceMin = 0.5f;
    public float distance = 15f;
    public float lookAtDamping = 3f;
    public float moveToDamping = 6f;
    public float fovDamping = 10f;
    public bool autoRotate;
    private float xFriction;
    private float yFriction;
    private float xLast;
    private float yLast;
    private bool started;
    /// <summary>
    /// Holds only +1 or -1, set from the sign of `xFriction` by ChangeInputDirection and used as
    /// the auto-rotation direction.
    /// </summary>
    private float inputDirection = 1f;

    protected static CameraRotate instance;

    public bool blockRotation;

    public static CameraRotate Instance {
        get { return instance; }
        set { instance = value; }
    }

    public override void Awake()
    {
        base.Awake();
        Instance = this;
        originalFov = GetComponent<Camera>().fov;
    }

    public CameraRotateState State {
        get { return cameraState; }
    }

    /// <summary>
    /// Registered in Start: a press on no object allows rotation and a press on any UI object
    /// blocks it, while other events leave the flag as it was.
    /// </summary>
    private void BlockingUI(POINTER_INFO ptr)
    {
        if(ptr.targetObj == null && ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
            allowRotation = true;
        }
        else if(ptr.targetObj != null && ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
            allowRotation = false;
        }
    }

    public override void Start()
    {
        // SetAngle also calls Start, so this guard keeps the listener from being registered twice.
        if(started) {
            return;
        }
        GetComponent<Camera>().fov = defaultFov;
        if (GetComponent<Rigidbody>()) {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

        UIManager.instance.AddMouseTouchPtrListener(BlockingUI);
        started = true;
    }

    public override void Reset()
    {
        base.Reset();
        defaultFov = originalFov;
        selectedCamera.fieldOfView = originalFov;
    }

    private float oldDistance;
    private Transform oldTarget;
    private float oldXSpeed;
    private float oldYSpeed;

    /// <summary>
    /// Calls Start so the field of view and listener are set even before Unity's own Start, then
    /// runs LateUpdate at once to place the camera this frame, unless stopped or without a target.
    /// </summary>
    public void SetAngle(int x, int y)
    {
        Start();
        this.x = x;
        this.y = y;
        LateUpdate();
    }
    public void ChangeMode(CameraRotateState s, TruckUpgrade g)
    {
        // Nothing changes when both the state and the upgrade are the same as before.
        if (cameraState != s || currentUpgrade != g) {
            bool entering = cameraState != CameraRotateState.Zoom;
            cameraState = s;
            currentUpgrade = g;
            
            if (s == CameraRotateState.Zoom) {
                // Saved only on entering Zoom, not on moving from one upgrade to another; the
                // other branch restores these values.
                if (entering) {
                    oldDistance = distance;
                    oldTarget = target;
                    oldXSpeed = xSpeed;
                    oldYSpeed = ySpeed;
                    // Orbiting is five times faster while zoomed; for example an `xSpeed` of 2
                    // becomes 10 and is restored to 2 on leaving Zoom.
                    xSpeed *= 5f;
                    ySpeed *= 5f;
                }
                target = g.cameraTarget;
                // A zero starting rotation selects a per-type preset; upgrade types not listed
                // keep their current angles and distance.
                if (g.startingRotation == Vector2.zero) {
                    if (g.upgradeType == InternalEntities.UpgradeType.Car) {
                        x = -25;
                        y = 13;
                        distance = 2.5f;
                    }
                    else if (g.upgradeType == InternalEntities.UpgradeType.Gun) {
                        x = -29;
                        y = 33;
                        distance = 2.5f;
                    }
                    else if (g.upgradeType == InternalEntities.UpgradeType.Miner) {
                        x = -14;
                        y = 13;
                        distance = 2.5f;
                    }
                    else if (g.upgradeType == InternalEntities.UpgradeType.Pulverizer) {
                        x = 18;
                        y = 13;
                        distance = 1.5f;
                    }
                    else if (g.upgradeType == InternalEntities.UpgradeType.Boost) {
                        x = 150;
                        y = 30;
                        distance = 2.5f;
                    }
                }
                else {
                    // A custom rotation leaves `distance` as it was before entering.
                    x = g.startingRotation.x;
                    y = g.startingRotation.y;
                }
                transform.LookAt(g.cameraTarget.position);
            }
            else {
                distance = oldDistance;
                target = oldTarget;
                xSpeed = oldXSpeed;
                ySpeed = oldYSpeed;
                // Leaving Zoom always resets the orbit to x 0, y 4.
                x = 0;
                y = 4;
            }
        }
    }

    private void ChangeInputDirection(float direction)
    {
        // A zero drift keeps the previous direction instead of taking `Mathf.Sign`'s result.
        if (direction != 0) {
            inputDirection = Mathf.Sign(direction);
        }
    }

	public void OnDestroy () {
        instance = null;
        // Cancels any pending Stop release tagged "CameraRotate" so it does not run after
        // destruction.
        Delayed.RemoveAll("CameraRotate");
	}

    private bool stopped;
    public void Stop()
    {
        xFriction = 0;
        yFriction = 0;
        stopped = true;
        // Clearing first means repeated Stop calls restart the 1.5-second window rather than let
        // an older timer end it early.
        Delayed.RemoveAll("CameraRotate");
        Delayed.Add(()=> {
            stopped = false;
        }, 1.5f, "CameraRotate");
    }

    public override void LateUpdate()
	{
        if (!stopped) {
            if (target) {
                // While the game is paused, a fixed 0.02 step keeps the camera responsive.
                if (Time.timeScale == 0f) {
                    deltaTime = 0.02f;
                }
                else {
                    deltaTime = Time.deltaTime;
                }

                // A single touch with no mouse button held enters this branch but neither moves
                // the camera nor changes the friction this frame.
                if ((Input.touchCount == 1 || Input.GetMouseButton(0)) && allowRotation && !blockRotation) {
                    if (Input.GetMouseButton(0)) {
                        // Friction stores the latest drag speed, which becomes the momentum after
                        // release.
                        xFriction = Input.GetAxis("Mouse X") * deltaTime * 25f;
                        yFriction = Input.GetAxis("Mouse Y") * deltaTime * 25f;
                        // Horizontal steps scale with `distance`, so a wider orbit turns faster
                        // per drag; vertical steps do not.
                        x += xFriction * xSpeed * distance * deltaTime;
                        y -= yFriction * ySpeed * deltaTime;

                        y = ClampAngle(y, yMinLimit, yMaxLimit);
                    }
                }
                else {
                    // Limits release momentum; a drag friction of 0.8 continues as 0.3.
                    xFriction = Mathf.Clamp(xFriction, -0.3f, 0.3f);
                    yFriction = Mathf.Clamp(yFriction, -0.3f, 0.3f);

                    if (autoRotate) {
                        xFriction = Mathf.MoveTowards(xFriction, inputDirection * rotateXSpeed, deltaTime * 0.5f);
                        yFriction = Mathf.MoveTowards(yFriction, inputDirection * rotateYSpeed, deltaTime * 0.5f);
                    }
                    else {
                        // With `slowDownX` 0.5 and a 0.02 step, friction drops 0.01 per frame, so
                        // 0.3 stops after 30 frames.
                        xFriction = Mathf.MoveTowards(xFriction, 0, deltaTime * slowDownX);
                        yFriction = Mathf.MoveTowards(yFriction, 0, deltaTime * slowDownY);
                    }

                    if (useIdealYAngle) {
                        y = Mathf.MoveTowardsAngle(y, idealYAngle, ySpeed * deltaTime * 0.5f);
                    }
                    x += xFriction * xSpeed * distance * deltaTime;
                    y -= yFriction * ySpeed * deltaTime;

                    /////////// code for automatic rotation of the camera around the target
                    if (autoRotate) {
                        // An extra fixed step each frame, not scaled by `deltaTime`, so its rate
                        // follows the frame rate.
                        x += rotateXSpeed;
                        y -= rotateYSpeed;
                    }
                    y = ClampAngle(y, yMinLimit, yMaxLimit);
                }
                // Auto-rotation eases toward this sign, so the spin follows the direction of the
                // last drift; a stopped drift keeps it.
                ChangeInputDirection(xFriction);

                var rotation = Quaternion.Euler(y, x, 0);

                // Places the camera `distance` units behind the target along the rotation, then
                // shifts it by `LookAtVector`.
                var position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position + LookAtVector;

                transform.rotation = rotation;
                transform.position = position;


                if(GetComponent<Camera>().fieldOfView !=defaultFov)
                    GetComponent<Camera>().fieldOfView = Mathf.MoveTowards(GetComponent<Camera>().fov, defaultFov, deltaTime * fovDamping);
                UpdateZoom();
            }
        }
    }
}
