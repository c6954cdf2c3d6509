using UnityEngine;


/// <summary>
/// Offsets the camera from its start position by the mouse position scaled by modifier.
/// </summary>
public class CameraScript : MonoBehaviour
{
    private Vector3 pz;
    private Vector3 StartPos;
    public float modifier;
    // Start is called before the first frame update
    void Start()
    {
        StartPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mouseViewportPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        mouseViewportPoint.z = 0;
        gameObject.transform.position = mouseViewportPoint;
        // Viewport coordinates run 0 to 1, so the offset runs 0 to modifier. For example, modifier
        // 2 at screen centre shifts by (1, 1). z is always 0.
        transform.position = new Vector3(StartPos.x + mouseViewportPoint.x * modifier, StartPos.y + mouseViewportPoint.y * modifier, 0);
    }

}
