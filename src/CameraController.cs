using UnityEngine;

/// <summary>
/// Follows the target horizontally with a fixed height, looking ahead in the facing direction.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject Target;
    public float followAhead;
    private Vector3 targetPosition;
    public float smoothing;




    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // defining camera position (based on Target position)
        targetPosition = new Vector3(Target.transform.position.x, 2.6f, transform.position.z);

        // following characters moves
        if (Target.transform.localScale.x > 0f)
        {
            // if player look right, follow right
            targetPosition = new Vector3(targetPosition.x + followAhead, targetPosition.y, targetPosition.z);
        }
        else
        {
            // if player look left, follow left
            targetPosition = new Vector3(targetPosition.x - followAhead, targetPosition.y, targetPosition.z);
        }


        // linear interpolation between current position and target pos
        transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing * Time.deltaTime);

    }
}
