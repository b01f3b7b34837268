/*
 * Turns the state of mouse button 0, polled each LateUpdate, into start, move, long-press and end
 * callbacks that subclasses implement. It also offers camera helpers that map a screen position to
 * world space or to the object under it. A press first gets a start call, then move calls while
 * held, then an end call on release. The press fields are then reset for the next one.
 */
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour
{
    public enum ScreenTouchType { TouchNormal, TouchLong };

    #region Camera
    [SerializeField]
    protected Camera cam;
    #endregion

    //Touch Related var
    private bool touchStarted = false;
    private bool touchIsMoving = false;
    private bool touchEnded = false;

    private float touchStartTime = 0.0f;
    /// <summary>
    /// Seconds since the current press began; it is recomputed every frame, so it only means
    /// something during a press or on the frame it ends.
    /// </summary>
    private float duration = 0;

    private Vector3 initialMousePos = Vector3.zero;
    private Vector3 currMousePos = Vector3.zero;
    private Vector3 prevMousePos = Vector3.zero;
    private Vector3 deltaMove = Vector3.zero;
    /// <summary>
    /// World point of the last raycast hit from GetTouchedGameObj; it keeps its old value when a
    /// ray misses.
    /// </summary>
    public Vector3 collisionVector = Vector3.zero;

    // data for touch type
    private ScreenTouchType touchType = ScreenTouchType.TouchNormal;
    [SerializeField]
    protected float touchLongTriggTime;
    [SerializeField]
    protected float touchLongSensitivity = 20.0F;
    private bool touchLongIsDone = false;

    protected abstract void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType);
    protected abstract void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
    protected abstract void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType);

    protected virtual void OnTouchLong ()
    {
    }

    protected Vector3 ConvertScreenToWorld (Vector3 tapPosition)
    {
        return cam.ScreenToWorldPoint (tapPosition);
    }

    /// <summary>
    /// Raycasts from cam up to its far clip distance and returns the hit object, or null when there
    /// is no camera or no hit.
    /// </summary>
    protected GameObject GetTouchedGameObj (Vector3 tapPosition)
    {
        if (cam != null) {
            var tempRay = cam.ScreenPointToRay (tapPosition);

            RaycastHit hit;

            if (Physics.Raycast (tempRay, out hit, cam.far)) {
                collisionVector = hit.point;
                return hit.transform.gameObject;
            }
            return null;
        } else
            return null;
    }

    void LateUpdate ()
    {

        currMousePos = Input.mousePosition;
        // Duration and deltaMove are derived before the branches below update touchStartTime and
        // prevMousePos, so they compare against earlier values.
        duration = Time.time - touchStartTime;
        deltaMove = currMousePos - prevMousePos;

        if (Input.GetMouseButton (0) && !touchStarted) {

            currMousePos = Input.mousePosition;
            touchStarted = true;

            prevMousePos = currMousePos;
            initialMousePos = currMousePos;

            touchStartTime = Time.time;
            // touchType is TouchNormal here unless something outside this class changes it,
            // because the release path below restores it.
            OnTouchStart (currMousePos, touchType);

        } else if (Input.GetMouseButton (0) && touchStarted) {

            touchIsMoving = true;
            // The long-press check runs only on held frames after the first, not on the frame the
            // press starts.
            SetTouchTypeAndTriggerEvent ();

            prevMousePos = currMousePos;
            // Stationary frames send no move callback.
            if (deltaMove != Vector3.zero)
                OnTouchMoved (currMousePos, deltaMove, duration, touchType);
        } 
        else if(!Input.GetMouseButton(0))
        {
            if (touchStarted  || touchIsMoving)
            {
                // Fires once per press, since the reset below clears touchStarted.
                OnTouchEnd (currMousePos, duration, touchType);
                ResetAllVarOnTouchEnd ();

            }
        }
    }

    private void SetTouchTypeAndTriggerEvent ()
    {
        var diff = Vector3.Distance (initialMousePos, currMousePos);

        // Example: with sensitivity 20 and trigger time 1, a press that drifted 12 px after 1.5 s
        // becomes long; touchLongIsDone keeps it to one call per press.
        if (!touchLongIsDone && diff <= touchLongSensitivity && duration >= touchLongTriggTime) {

            touchType = ScreenTouchType.TouchLong;
            OnTouchLong ();
            touchLongIsDone = true;
        }
    }

    private void ResetAllVarOnTouchEnd ()
    {
        touchStarted = false;
        touchIsMoving = false;
        touchLongIsDone = false;

        touchType = ScreenTouchType.TouchNormal;

        prevMousePos = Vector3.zero;
        initialMousePos = Vector3.zero;
    }
}
