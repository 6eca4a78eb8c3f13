using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Title menu: its buttons load the first level or quit.
/// </summary>
public class MenuScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Start Game"))
        {
            // Starts at "Level 0", not the "Level 1" used by RestartGameFromBeginning.
            SceneManager.LoadScene("Level 0");
        }

        if(Input.GetButtonDown("Exit Game"))
        {
            Application.Quit();
        }
    }
}
