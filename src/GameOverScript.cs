/*
 * Displays the score held by the scene's GameScript every frame and restarts play by reloading the
 * current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public Text ScoreText;
    private GameScript _gameScript;

    private void Awake()
    {
        GameObject gameController = GameObject.FindWithTag("GameController");
        if (gameController != null)
        {
            _gameScript = gameController.GetComponent<GameScript>();
        }
        if (_gameScript == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }
    }

    /// <summary>
    /// Reloading by build index rebuilds the whole scene, so Score and Time go back to the values
    /// set up in the scene.
    /// </summary>
    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Update is called once per frame
    void Update()
    {
        ScoreText.text = _gameScript.Score.ToString();
    }
}
