/*
 * Trigger zone that scores each object entering it, calling AddPointToScore on the
 * GameController's GameScript and then destroying the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour
{
    private GameScript _gameScript;
    private SpriteRenderer _myRenderer;
    private float amount = 0.2f;

    private void Awake()
    {
        _myRenderer = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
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

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // After game over, AddPointToScore returns without changing anything, but the entering
        // object is still destroyed.
        _gameScript.AddPointToScore();
        Destroy(collision.gameObject);

    }

    IEnumerator ShakeBox()
    {
        for (int i = 0; i < 360; i += 10)
        {            
            // Shifts x by sin(i * 0.2) once per frame for 36 frames, with i running from 0 to 350
            // in steps of 10.
            transform.position += new Vector3(Mathf.Sin(i * amount) ,0);
            yield return null;
        }
    }
}
