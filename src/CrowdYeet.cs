using UnityEngine;

/// <summary>
/// Spawns the sign at yeetPoint each time the player enters this trigger, so re-entering spawns
/// another.
/// </summary>
public class CrowdYeet : MonoBehaviour
{
    public GameObject pancarteYeet;
    public Transform yeetPoint;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // On instancie la pancarte au moment du yeet
            Instantiate(pancarteYeet, yeetPoint.position, yeetPoint.rotation);
        }
    }
}
