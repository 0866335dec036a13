/*
 * Runs the game loop. Before play it waits until all seven start keys have been pressed. During
 * play it counts down the remaining time, maps each Packer input button to that object's
 * LaolaScript Stretch flag, and refreshes the score and time texts. The game ends once Time drops
 * below zero. AddPointToScore, called by Target, adds a point and BonusTime seconds. StartGame
 * hands control to Spawner, whose coroutine keeps polling GameRunning and GameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{
    public List<GameObject> Packers;
    public int Score;
    /// <summary>
    /// True only when Time is strictly negative, so exactly 0 seconds still counts as running.
    /// </summary>
    public bool GameOver
    {
        get { return Time < 0; }
    }
    public float BonusTime = 4.5f;
    /// <summary>
    /// Seconds remaining. Inside this class this field hides UnityEngine.Time, which is why frame
    /// time is read with the full name.
    /// </summary>
    public float Time = 60;
    public bool GameRunning;

    // UIs
    private Text _textScore;
    private Text _textTime;
    /// <summary>
    /// One flag per start key. Flags are only ever set, never cleared, so the keys can be pressed
    /// in any order and across separate frames.
    /// </summary>
    bool[] dwarfInputs = new bool[7];
    string[] Keys = new string[]
    {
        "q", "w", "e", "r", "t", "z", "u"
    };
    private Text _instructionKeysText;
    private GameObject _gameOverPanel;
    private GameObject _gameStartPanel;

    // Spawner
    private Spawner _mySpawner;
    private AudioSource _myAudioSource;
    public AudioClip[] DwarfSounds;

    private void Awake()
    {
        _textScore = GameObject.Find("TextScore").GetComponent<Text>();
        _textTime = GameObject.Find("TextTime").GetComponent<Text>();
        _gameOverPanel = GameObject.Find("Game Over Panel");
        _gameStartPanel = GameObject.Find("Start Panel");
        _mySpawner = GameObject.Find("SpawnPoint").GetComponent<Spawner>();
        _myAudioSource = GetComponent<AudioSource>();
        _instructionKeysText = GameObject.Find("Keys Text").GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
        GameRunning = false;
        _gameStartPanel.SetActive(true);
        // The score and time texts are hidden by switching off their parent objects, not the text
        // components themselves.
        _textScore.gameObject.transform.parent.gameObject.SetActive(false);
        _textTime.gameObject.transform.parent.gameObject.SetActive(false);
    }

    void StartGame()
    {
        _gameStartPanel.SetActive(false);
        _textScore.gameObject.transform.parent.gameObject.SetActive(true);
        _textTime.gameObject.transform.parent.gameObject.SetActive(true);
        GameRunning = true;
        _mySpawner.StartSpawning();
    }

    // Update is called once per frame
    void Update()
    {
        // game over logic
        _gameOverPanel.SetActive(GameOver);
        if (GameOver)
        {
            _gameOverPanel.SetActive(GameOver);
            return;
        }

        // start text logic
        if (!GameRunning)
        {
            for (int i = 0; i < 7; i++)
            {
                if (Input.GetKeyDown(Keys[i]))
                {
                    dwarfInputs[i] = true;
                }
            }
            // Rebuilds the key prompt every frame and marks keys already pressed in red using
            // rich-text color tags; for example, after q and w it shows red [q], red [w], then
            // plain [e] [r] and so on.
            _instructionKeysText.text = string.Empty;
            for (int i = 0; i < 7; i++)
            {
                if (dwarfInputs[i])
                {
                    _instructionKeysText.text += "<color='red'>[" + Keys[i] + "]</color> ";
                }
                else
                {
                    _instructionKeysText.text += "[" + Keys[i] + "] ";
                }

            }
            if (dwarfInputs[0] && dwarfInputs[1] && dwarfInputs[2] && dwarfInputs[3] && dwarfInputs[4] && dwarfInputs[5] && dwarfInputs[6])
            {
                StartGame();

            }
        }
        else
        {
            
            Time -= UnityEngine.Time.deltaTime;
            // Packer i reads the input button "Packer" + (i + 1), so Packers[0] uses "Packer1";
            // null entries are skipped.
            for (int i = 0; i < Packers.Count; i++)
            {
                if (Packers[i] != null)
                {
                    // Stretch follows the held state of the button every frame, while only the
                    // frame of the press plays a random dwarf sound at a random pitch between 0.75
                    // and 1.1.
                    Packers[i].GetComponent<LaolaScript>().Stretch = Input.GetButton("Packer" + (i + 1).ToString());
                    if (Input.GetButtonDown("Packer" + (i + 1).ToString()))
                    {
                        _myAudioSource.clip = DwarfSounds[Random.Range(0, DwarfSounds.Length)];
                        _myAudioSource.pitch = Random.Range(0.75f, 1.1f);
                        _myAudioSource.Play();
                    }
                    
                }
            }


            // UI
            _textScore.text = Score.ToString();
            // CeilToInt rounds up, so 0.2 seconds left is shown as "1s".
            _textTime.text = string.Format("{0:0}s", Mathf.CeilToInt(Time));
        }
    }

    /// <summary>
    /// Ignored after game over, so a late hit cannot push Time back above zero; during play, 1.0s
    /// left plus one point gives 5.5s.
    /// </summary>
    public void AddPointToScore()
    {
        if (GameOver)
        {
            return;
        }
        Score += 1;
        Time += BonusTime;
    }
}
