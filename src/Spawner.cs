/*
 * Spawns a random furniture prefab at this object's position every SpawnInterval seconds once
 * GameScript calls StartSpawning. It also acts as a trigger zone that turns off gravity and sets
 * entering bodies moving sideways. The spawn loop ends when the game is over or not running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    private GameScript _gameScript;
    public float SpawnInterval = 5;
    public bool EnableSpawning = true;
    public List<GameObject> FurniturePrefabs = new List<GameObject>();


    public void StartSpawning()
    {
        // The coroutine is started by its string name, which lets it also be stopped by that name.
        StartCoroutine("SpawnFurniture");
    }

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

    private IEnumerator SpawnFurniture()
    {
        // The condition is checked only once per interval, so a game over is noticed up to
        // SpawnInterval seconds late.
        while (!_gameScript.GameOver && _gameScript.GameRunning)
        {
            var id = Random.Range(0, FurniturePrefabs.Count);
            Instantiate(FurniturePrefabs[id], transform.position, Quaternion.identity);            
            yield return new WaitForSeconds(SpawnInterval);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Inside the zone, bodies lose gravity and are set moving right at 1.5 units per second;
        // leaving the zone restores a gravity scale of 1.
        collision.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        collision.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 0);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        collision.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
    }
}
