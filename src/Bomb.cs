/*
 * Makes a thrown bomb explode when it collides with anything not tagged Player. It spawns the
 * explosion effect and plays the player's explosion sound, then destroys itself; a Wall it hits is
 * also deactivated.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private PlayerMovement thePlayer;
    public GameObject bombExplosion;

    // Start is called before the first frame update
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerMovement>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "Wall")
            {
            // Unity defers Destroy until the end of the frame, so the Instantiate and sound calls
            // below still run.
            Destroy(this.gameObject);
            Instantiate(bombExplosion, gameObject.transform.position, gameObject.transform.rotation);
            thePlayer.bombExplosion.Play();
            }

        if (other.gameObject.tag == "Wall")
            {
            Instantiate(bombExplosion, gameObject.transform.position, gameObject.transform.rotation);
            thePlayer.bombExplosion.Play();
            other.gameObject.SetActive(false);
            Destroy(this.gameObject);
            }
    }
}
