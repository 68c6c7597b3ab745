using UnityEngine;

/// <summary>
/// One mission task: reach amount of its type. Mission.Generate hands ind from one task to the next.
/// </summary>
[System.Serializable]
public class Task
{
	public TaskType type;
	public int amount;
	public int progress;
	public int index;

	public Task(TaskType type, int amount, out int nextInd, int ind)
	{
		this.type = type;
		this.amount = amount;
		index = ind;
		nextInd = ind + 1;
	}

	string Title()
	{
		switch(type)
		{
		case TaskType.Steal:
			return "STEAL THE TREASURE";
		case TaskType.Break:
			return "BREAK THINGS";
		case TaskType.Rob:
			return "ROB THE SHOP";
		case TaskType.KnockoutCustomer:
			return "KNOCK OUT CUSTOMERS";
		case TaskType.KillPolice:
			return "KILL THE POLICE";
		case TaskType.Boss:
			return "KILL THE BOSS";
		default:
			return "LEAVE THE PLACE";
		}
	}

	public void Activate()
	{
		MissionManager mm = MissionManager.Instance;
		mm.SetProgress(Title(), progress + "/" + amount);
		if(type == TaskType.Steal)
		{
			mm.ChangeTarget();
		}
		else if(type == TaskType.Leave)
		{
			foreach(var item in mm.leavePoints)
			{
				item.SetActive(true);
			}
		}
		else if(type == TaskType.Boss)
		{
			GameObject[] bosses = GamePrefabs.Instance.bosses;
			Object.Instantiate(bosses[Random.Range(0, bosses.Length)], mm.spawnPoints[Random.Range(0, mm.spawnPoints.Length)].position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Counts only its own type; a Steal task short of its amount reveals the next treasure.
	/// </summary>
	public void SetProgress(TaskType type, int count)
	{
		if(type != this.type)
		{
			return;
		}
		progress += count;
		MissionManager.Instance.SetProgress(Title(), progress + "/" + amount);
		if(progress >= amount)
		{
			Mission.Instance.NextTask();
		}
		else if(type == TaskType.Steal)
		{
			MissionManager.Instance.ChangeTarget();
		}
	}
}
