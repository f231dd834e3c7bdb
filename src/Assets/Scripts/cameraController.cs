using UnityEngine;

// put this script on the main camera: it follows the hero and keeps the landing zone in view

public class cameraController : MonoBehaviour
{
    public static cameraController activeCamera;

    public Transform target;
    public Vector3 targetOffset;
    [HideInInspector]
    public Vector3 endPositionTarget;
    public float followSpeed;
    //-------------------------------------------------------------------------

    void Awake()
    {
        activeCamera = this;
    }
    //-------------------------------------------------------------------------

    void LateUpdate()
    {
        if (target != null) transform.position = Vector3.Lerp(transform.position, targetPosition(), followSpeed * Time.deltaTime);
    }
    //-------------------------------------------------------------------------

    public void fastSwapToTarget()
    {
        if (target != null) transform.position = targetPosition();
    }
    //-------------------------------------------------------------------------

    private Vector3 targetPosition()
    {
        // levelManager gives the landing zone as a distance from the level origin, so step back by the target's distance to it
        float zoneDistance = Mathf.Abs(Mathf.Abs(target.position.x) - endPositionTarget.x);
        return target.position + targetOffset - new Vector3(0, 0, zoneDistance);
    }
}
