using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns lives, respawn, and scene order; scenes must be named "Level N".
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Header("Script References")]
    public PlayerMovement thePlayer;
    public UIManager theUIManager;

    [Header("Other")]
    public Transform respawnPosition;
    public int maxLives;
    public int livesCount;
    public ReloadOnRespawn[] objectsToReset;

    [Header ("Scene Management")]
    public string sceneName;
    private string[] sceneNameSplit;
    public int currentSceneID;

    public AudioSource backgroundMusic;
    public AudioSource winSound;
    public AudioSource victorySound;

    // Start is called before the first frame update
    void Start()
    {
        sceneName = SceneManager.GetActiveScene().name;

        // "Level 3" splits into "Level" and "3", giving ID 3; a name without a space and number
        // throws here.
        sceneNameSplit = sceneName.Split(' ');

        currentSceneID = int.Parse(sceneNameSplit[1]);

        thePlayer = FindObjectOfType<PlayerMovement>();

        theUIManager = FindObjectOfType<UIManager>();

        objectsToReset = FindObjectsOfType<ReloadOnRespawn>();

        // Lives start full on every scene load, since nothing carries them across scenes.
        livesCount = maxLives;
    }

    // Update is called once per frame
    void Update()
    {
        // Submit on the win screen advances; on the death screen it restores full lives and
        // replays the level.
        if (Input.GetButtonDown("Submit") && theUIManager.winScreen.activeInHierarchy == true)
        {
            NextLevel();
        }

        if (Input.GetButtonDown("Submit") && theUIManager.deathScreen.activeInHierarchy == true)
        {
            ResetLevel();
            livesCount = maxLives;
            theUIManager.UpdateUI();
            theUIManager.deathScreen.SetActive(false);
        }
    }

    //nécessaire pour respawn le joueur
    //pas besoin de reid levelManager car encore dedans
    public void RespawnPlayer()
    {
        //dès qu'il respawn, on joue le son
        thePlayer.deathSound.Play();

        // Reset runs before the player is hidden so a collider shrunk by sliding is restored.
        thePlayer.ResetParameters();
        thePlayer.gameObject.SetActive(false);
        // A pending respawn is cancelled so a second death in the wait does not reset twice.
        StopAllCoroutines();
        StartCoroutine("WaitForRespawn");
    }

    //fonction qui permet de simuler le respawn
    //respawn avec 2 secondes de decalage
    //vérification avec le nombre de vies max pour vérifier si game over
    IEnumerator WaitForRespawn()
    {
        // The life is taken before the wait, so the counter updates at once.
        livesCount -= 1;
        theUIManager.UpdateUI();
        if (livesCount > 0)
        {
            yield return new WaitForSeconds(2f);

            ResetLevel();
        }
        else
        {
            // At zero lives nothing respawns; the player stays hidden until Submit or RestartGame.
            theUIManager.BlueScreen();
        }
    }

    //on réinitialise TOUT le level lors de la perte d'une vie
    public void ResetLevel()
    {
        if (backgroundMusic.isPlaying == false)
        {
            backgroundMusic.Play();
        }

        // Position is set before reactivation so the player never reappears at the death spot.
        thePlayer.transform.position = respawnPosition.position;
        thePlayer.gameObject.SetActive(true);

        // Clears any state left over from before the death, so input works again.
        thePlayer.currentState = PlayerMovement.playerState.Idle;

        for (int i = 0; i < objectsToReset.Length; i++)
        {
            objectsToReset[i].ResetObject();
        }
    }

    // pour le retry on peux recommencer à la première scène
    public void RestartGameFromBeginning()
    {
        SceneManager.LoadScene("Level 1");
    }

    // chargement du level suivant
    public void NextLevel()
    {
        currentSceneID += 1;
        // Scene names must run without gaps, as "Level " plus the next number.
        SceneManager.LoadScene("Level " + currentSceneID);
    }
}
