/*
 * Singleton kept across scene loads that holds shared object pools, routes item grabs to the
 * actor's interaction component, and loads a mission scene on F1 or F2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public ObjectPool DirtPool;

	public ObjectPool SmokePuffPool;

	private void Awake()
	{
		// A second manager arriving with a newly loaded scene destroys itself, so the first
		// instance and its pools remain.
		if (Instance != null)
		{
			Object.Destroy(gameObject);
			return;
		}
		Instance = this;
		Object.DontDestroyOnLoad(gameObject);
	}

	public void Grab(PlayerActor actor, InteractableItem item)
	{
		actor.Interaction.ConnectItem(item);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.F1))
		{
			GoToLevel1();
		}
		if (Input.GetKeyDown(KeyCode.F2))
		{
			GoToLevel2();
		}
	}

	public void GoToLevel1()
	{
		SceneManager.LoadScene("SCN_Mission01");
	}

	public void GoToLevel2()
	{
		SceneManager.LoadScene("SCN_Mission02");
	}
}
