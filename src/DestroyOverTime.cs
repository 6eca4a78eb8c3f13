using UnityEngine;

/// <summary>
/// Removes its object once timeToDestroy seconds have passed.
/// </summary>
public class DestroyOverTime : MonoBehaviour
{
    //duree de vie de l'objet = durée de l'animation
    public float timeToDestroy;
    

    // nécessaire pour faire bouger l'objet précisemment
    void FixedUpdate()
    {
        //idem, le temps diminue au fil du jeu
        if(timeToDestroy > 0)
        {
            // Inside FixedUpdate, deltaTime returns the fixed step, so the countdown runs at
            // physics rate.
            timeToDestroy -= Time.deltaTime;
        }
        //quand le temps est écoulé, on détruit l'objet
        else
        {
            // A starting value of zero or less destroys the object on the first physics step.
            Destroy(gameObject);
        }
    }
}
