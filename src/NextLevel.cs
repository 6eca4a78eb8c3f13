using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goal trigger showing either the level-won or final victory screen.
/// </summary>
public class NextLevel : MonoBehaviour
{
    private LevelManager theLevelManager;

    // Start is called before the first frame update
    void Start()
    {
        theLevelManager = FindObjectOfType<LevelManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // The last two build scenes are treated as non-level scenes, so lower IDs count as
            // normal levels and the rest end the game.
            if(theLevelManager.currentSceneID < SceneManager.sceneCountInBuildSettings - 2)
            {
                theLevelManager.theUIManager.FinishedLevel();
            }
            else
            {
                theLevelManager.theUIManager.FinishedGame();
            }
        }

        //On a besoin d'une valeur pour le menu principal pour pouvoir l'appeler dans le chargement UIManager :
        if (other.gameObject.tag == "Player" && theLevelManager.sceneName == "Level 0")
        {
            // Level 0 always shows the win screen, even if the check above showed the victory one.
            theLevelManager.theUIManager.FinishedLevel();
        }
    }
}
