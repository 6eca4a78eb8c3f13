using UnityEngine;

/// <summary>
/// Any player contact, solid or trigger, costs a life through LevelManager.
/// </summary>
public class HurtPlayer : MonoBehaviour
{
    private LevelManager theLevelManager;

    // Start is called before the first frame update
    void Start()
    {
        theLevelManager = FindObjectOfType<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // fonction qui detect des collisions
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Several hazards touched together each call this, and each call takes a life.
            theLevelManager.RespawnPlayer();
        }
    }

    // fonction qui detect des triggers/colliders
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            theLevelManager.RespawnPlayer();
        }
    }
}
