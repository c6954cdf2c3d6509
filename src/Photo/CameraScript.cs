using UnityEngine;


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
        Vector3 a = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        a.z = 0;
        gameObject.transform.position = a;
        transform.position = new Vector3(StartPos.x + a.x * modifier, StartPos.y + a.y * modifier, 0);
    }

}
