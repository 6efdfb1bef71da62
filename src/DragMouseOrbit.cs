/*
 * Orbits this camera around targetToLook using CF2Input mouse axes. Input builds yaw and pitch
 * velocities that carry over between frames and fade out, the scroll axis zooms, and LateUpdate
 * writes the final rotation and position. Nothing moves while the target is null, and SetTarget
 * can swap it at any time.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;

public class DragMouseOrbit : MonoBehaviour{
	
    public Transform targetToLook;

    #region Vars
    /// <summary>
    /// Yaw and pitch in degrees; Start seeds them from the placed transform so the first frame
    /// keeps the starting view.
    /// </summary>
    private float rotationYAxis = 0.0f;
    private float rotationXAxis = 0.0f;
    /// <summary>
    /// Per-frame angle increments that persist between frames and decay toward zero, so the orbit
    /// keeps gliding after input stops.
    /// </summary>
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;

    public float distance = 5.0f;

    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;

    /// <summary>
    /// Limits for the pitch angle rotationXAxis, applied through ClampAngle.
    /// </summary>
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float distanceMin = .5f;
    public float distanceMax = 15f;

    public float smoothTime = 2f;
    #endregion


    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        // Time.timeScale is global, so this resets time for the whole game, not only this camera.
        Time.timeScale = 1;
    }

    public void SetTarget(Transform t)
    {
        targetToLook = t;
    }

    void LateUpdate()
    {
        if(targetToLook)
        {
            // Horizontal input is scaled by distance, so the same mouse move turns faster when
            // zoomed out: with xSpeed 120, distance 5 and axis 1, velocityX grows by 120 × 1 × 5 ×
            // 0.02 = 12 degrees.
            velocityX += xSpeed * CF2Input.GetAxis("Mouse X") * distance * 0.02f;
            velocityY += ySpeed * CF2Input.GetAxis("Mouse Y") * 0.02f;

            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;

            rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);

            // Scrolling forward shortens distance by five units per axis unit, clamped to
            // distanceMin..distanceMax; for example 5 − 0.1 × 5 = 4.5.
            distance = Mathf.Clamp(distance - CF2Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

            // An obstacle between the target and the orbit point brings the camera in front of it
            // for this frame only; distance itself keeps the chosen zoom.
            RaycastHit hit;
            float viewDistance = distance;
            if (Physics.Linecast(targetToLook.position, rotation * new Vector3(0.0f, 0.0f, -distance) + targetToLook.position, out hit))
            {
                viewDistance = hit.distance;
            }
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -viewDistance);
            Vector3 position = rotation * negDistance + targetToLook.position;

            transform.rotation = rotation;
            transform.position = position;
            
            // The decay depends on frame time: at 60 fps with smoothTime 2, t is about 0.033, so
            // each velocity keeps about 97% of its value per frame.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);

        }

    }

    /// <summary>
    /// Wraps by one turn only when the angle is beyond ±360, then clamps it: -380 becomes -20, and
    /// anything still outside min..max is pinned to the nearer limit.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

}
