using UnityEngine;

/// <summary>
/// Saves its transform at Start and restores it, and reactivates the object, on each level reset.
/// </summary>
public class ReloadOnRespawn : MonoBehaviour
{
    //initialisation des variables pour sauvegarder la configuraiton des objets au lancement
    private Vector3 startPosition;
    private Quaternion startRotation;
    private Vector3 startScale;

    // Start is called before the first frame update
    void Start()
    {
        // sauvegarde des propriétés de l'objet (peu importe lequel)
        startPosition = transform.position;
        startRotation = transform.rotation;
        startScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // fonction à appeler quand le joueur tombe dans le vide (ou tout autre situation où le joueur meurt)
    public void ResetObject()
    {
        // on retrouve la position sauvegardée pour le joueur dans la fonction précédent
        transform.position = startPosition;
        transform.rotation = startRotation;
        transform.localScale = startScale;
        
        // on le réapparait pour pouvoir continuer le jeu
        gameObject.SetActive(true);
    }
}
