/*
 * Handles the end-of-level panel and scene loading, treating the scene's build index as the level
 * number and index 1 as the last level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    Player player;

    public int currentLevel;
    public Button nextLevelButton;
    public Text gameOverText;
    public GameObject gameOverPanel;
    // Start is called before the first frame update
    void Start()
    {
        player=FindObjectOfType<Player>();
        // Player reads this value to choose its step sound.
        currentLevel = SceneManager.GetActiveScene().buildIndex;
        gameOverPanel.SetActive(false);
        nextLevelButton.interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenPortal()
    {
        if (currentLevel == 1)
        {
            nextLevelButton.interactable = false;
            gameOverText.text = $"Вы прошли игру!";
        }
        else
        {
            nextLevelButton.interactable = true;
            gameOverText.text = $"Вы прошли уровень";
        }

        gameOverPanel.SetActive(true);
        // This makes Player freeze time and deactivate itself.
        player.isDead=true;
    }
    public void NextLevel()
    {
        SceneManager.LoadScene(currentLevel+1);
    }

    public void Restart()
    {
        // Loads whichever loaded scene is first, which reloads the current level when only one
        // scene is loaded.
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }

    public void Exit()
    {
        Application.Quit();
    }
    
}
