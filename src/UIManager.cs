using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the death, win and victory screens and the lives display.
/// </summary>
public class UIManager : MonoBehaviour
{
    public LevelManager theLevelManager;

    //simplifier avec des refs à des objets UI
    public GameObject deathScreen;
    public GameObject winScreen;
    public GameObject victoryScreen;

    public Image UISprite;
    public Sprite[] familySprites;
    public Text livesText;

    // Start is called before the first frame update
    void Start()
    {
        theLevelManager = FindObjectOfType<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Bouton de réinit : même logique que NextLevel
    public void RestartGame()
    {
        // Same steps as Submit on the death screen in LevelManager.
        theLevelManager.ResetLevel();
        theLevelManager.livesCount = theLevelManager.maxLives;

        UpdateUI();

        deathScreen.SetActive(false);
    }

    public void BlueScreen()
    {
        theLevelManager.backgroundMusic.Stop();

        deathScreen.SetActive(true);
    }

    public void FinishedLevel()
    {
        winScreen.SetActive(true);

        theLevelManager.winSound.Play();

        // Hiding the player stops running and hazards while the win screen is up.
        theLevelManager.thePlayer.gameObject.SetActive(false);
    }

    public void FinishedGame()
    {
        Debug.Log("finish game");
        victoryScreen.SetActive(true);

        theLevelManager.thePlayer.gameObject.SetActive(false);
    }

    // Gestion des couleurs entre les couleurs rouge vert et bleu des feux qui défilent pour indiquer le nombre de chances restantes
    public void UpdateUI()
    {
        livesText.text = "X " + theLevelManager.livesCount;

        // Lives above 3 or at 0 show the first sprite; familySprites needs at least 3 entries.
        switch (theLevelManager.livesCount)
        {
            case 3:
                UISprite.sprite = familySprites[0];
                break;
            case 2:
                UISprite.sprite = familySprites[1];
                break;
            case 1:
                UISprite.sprite = familySprites[2];
                break;
            default:
                UISprite.sprite = familySprites[0];
                break;
        }
    }

    //NOTE :
    //Tout à été transféré sur les fonctions du LevelManager pour une hérédité plus pratique
}
