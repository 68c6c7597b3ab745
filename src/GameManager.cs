using UnityEngine;

/// <summary>
/// Sits on the manager object beside MissionManager: starts the mission, plays the game's sounds,
/// and opens the win and lose windows.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	public static GameManager Instance
	{
		get
		{
			if(instance==null)
			{
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return instance;
		}
	}

	public playerControl pl;
	public AudioClip[] sounds;
	public GameObject winWindow;
	public bool isWin = false;

	private bool lose = false;
	/// <summary>
	/// Set on the player's death; it opens the player's lose window.
	/// </summary>
	public bool isLose
	{
		get { return lose; }
		set
		{
			lose = value;
			if(lose)
			{
				pl.loseWindow.SetActive(true);
			}
		}
	}

	void Start()
	{
		// Runs before any Update, as MissionManager.FindAll needs.
		MissionContainer container = FindObjectOfType<MissionContainer>();
		GetComponent<MissionManager>().FindAll(container.spawnPoints, container.thievePositions);
	}

	public void PlaySound(int id, float volume)
	{
		GetComponent<AudioSource>().PlayOneShot(sounds[id], volume);
	}

	/// <summary>
	/// Called by Mission.NextTask after the last task.
	/// </summary>
	public void Win()
	{
		isWin = true;
		winWindow.SetActive(true);
	}
}
