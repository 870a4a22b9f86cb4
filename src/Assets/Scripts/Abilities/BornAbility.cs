/*
 * Makes children when a female ally is brought to a Home trigger, then grows, feeds or kills them,
 * keeping counts and grown-child positions in PlayerPrefs. CheckItem adds the Home as an activator
 * when an active non-child ally exists. Act then picks a random such female and runs
 * MakeChildCoroutine, which spawns the children, removes her from the allies, pays money and
 * clears every activator. Fed, AllGrowUp, StartGrowUp and AllDie then act on the shared childs
 * list. AbilityStart respawns saved children and grows them at once.
 */
using System.Collections;
using System.Collections.Generic;

using LANRIDOR;

using UnityEngine;

public class MakeChildAbility : ActiveAbility
{
	/// <summary>
	/// Pairs a grown child with the position recorded for it; the positions are what get saved
	/// under the grownChild_ keys.
	/// </summary>
	public class GrownChild
    {
		public ChildAbility child;
		public Vector3 position;

		public GrownChild(ChildAbility _child, Vector3 _position)
        {
			child = _child;
			position = _position;
        }
    }

	public PlayerTriggerCollider triggerCollider;

	public int childsPerBirth = 1;
	public GameObject effectCamera;

	public StatBar childsTimerBar;

	GetAllysAbility getAllysAbility;
	MoveAbility moveAbility;
	Transform home;
	/// <summary>
	/// Children spawned by MakeChild that have not yet been grown or killed; every grow or die path
	/// clears it.
	/// </summary>
	List<ChildAbility> childs;
	public int childsCount;

	public List<GrownChild> grownChilds;
	int feedTimes = 0;

	public override void AbilityStart()
    {
		base.AbilityStart();

		// In scene index 0 setup stops here, so childs and grownChilds stay null.
		if (Application.loadedLevel == 0) return;

		childs = new List<ChildAbility>();
		grownChilds = new List<GrownChild>();

		triggerCollider.itemCheckers.Add(this);

		getAllysAbility = GetAbility<GetAllysAbility>();
		moveAbility = GetAbility<MoveAbility>();
		
		childsCount = PlayerPrefs.GetInt("childsCount");
		// Ungrown children from the save are respawned around this animal, offset a second time
		// after MakeChild's own offset.
		for (int i = 0; i < childsCount; i++)
        {
			var childBot = MakeChild(null);
			childBot.animal.transform.position = childBot.animal.transform.position.RandomizeXZ(1);
        }

		foreach (var child in childs) child.ForceStart();
		// LoadGrownsChilds also goes through MakeChild, so grown children land in childs too
		// before StartGrowUp runs.
		LoadGrownsChilds();

		// On load every restored child is grown at once; only those not listed in grownChilds
		// become allies.
		if (childs.Count > 0) { StartGrowUp(); }
	}

	public override void Act()
	{
		base.Act();

		// The first activator is expected to be the Home object that CheckItem registered.
		home = (activators[0] as GameObject).transform;

		// Candidates are active allies without a ChildAbility, so children are never picked as the
		// mother.
		var female = getAllysAbility.allies.FindAll(o => o.gameObject.activeSelf && o.GetAbility<ChildAbility>() == null).RandomItem();

		if (female == null || home == null)
		{
			ClearActivators();
			return;
		}

		female.animal.transform.position = home.position;

		// The ability adds itself as an activator while the coroutine runs; the coroutine removes
		// every activator when it ends.
		AddActivator(this);
		StartCoroutine(MakeChildCoroutine(female));
	}
	/// <summary>
	/// Always returns false; its only effect is registering a Home as an activator and counting
	/// mission progress each time that happens.
	/// </summary>
	public override bool CheckItem(GameObject item)
	{
		if (item.CompareTag("Home"))
		{
			if (getAllysAbility.allies.Count > 0)
			{
				bool flag = false;

				foreach (var ally in getAllysAbility.allies)
				{
					var allyAbility = ally.GetAbility<AllyAbility>();
					var ability = ally.GetAbility<ChildAbility>();
					if (allyAbility == null || !allyAbility.gameObject.activeSelf || ability != null) continue;


					flag = true;
					break;
				}

				if (flag)
				{
					Mission.Progress(TaskType.MoveFemaleToHome, 1);
					AddActivator(item);
				}
			}
		}
		return false;
	}

    public void Restart()
    {
		// Only the counters are reset; old grownChild_ strings remain but are not read, because
		// the loaders loop up to the count.
		PlayerPrefs.SetInt("alliesCount", 0);
		PlayerPrefs.SetInt("childsCount", 0);
		PlayerPrefs.SetInt("grownChildsCount", 0);
    }

    public override void UncheckItem(GameObject item)
	{
		base.UncheckItem(item);

		if (item.CompareTag("Home"))
		{
			RemoveActivator(item);
		}
	}

	private IEnumerator MakeChildCoroutine(AllyAbility female)
    {
		animal.transform.LookAt(female.transform.position.XZ(animal.transform.position));
        // Movement and the female are held by deactivators while she walks toward this animal and
        // the fade plays.
        moveAbility.AddDeactivator(this);

		button.gameObject.SetActive(false);

		female.GetAbility<PathFindAbility>().target = animal.transform;
		female.AddDeactivator(this);

		effectCamera.SetActive(true);
		Instantiate(GamePrefabs.Instance.makeChildParticles, female.animal.transform.position, Quaternion.identity);

		// Busy-waits two seconds frame by frame, then a one-second fade to black, four seconds of
		// waiting and a fade back.
		float lastTime = Time.time + 2f;
		while (lastTime > Time.time) yield return 0;

		UIController.Instance.FadeTo(Color.black, 1);

		yield return new WaitForSeconds(4);

		UIController.Instance.FadeTo(new Color(0, 0, 0, 0), 1);

		// The integer overload of Random.Range excludes the upper bound, so count + 1 spans
		// 1..childsPerBirth; with the default 1, Range(0,1) gives 0 and exactly one child is born.
		int count = Random.Range(0, childsPerBirth);
		for (int i = 0; i < count + 1; i++)
		{
			MakeChild(female);
		}
		childsCount += count + 1;
		PlayerPrefs.SetInt("childsCount", childsCount);

		if (female != null)
		{
			getAllysAbility.allies.Remove(female);
			getAllysAbility.alliesCount--;
			PlayerPrefs.SetInt("alliesCount", getAllysAbility.alliesCount);
		}

		GameManager.Instance.AddMoney(100);

		moveAbility.RemoveDeactivator(this);
		while (activators.Count > 0) RemoveActivator(activators[0]);

		effectCamera.SetActive(false);
		childsTimerBar.gameObject.SetActive(true);

		Mission.Progress(TaskType.MakeAChild, 1);
	}

	public void LoadGrownsChilds()
    {
		int count = PlayerPrefs.GetInt("grownChildsCount");
		for (int i = 0; i < count; i++)
        {
			// Each grown child is stored as a position string under an index key and parsed back
			// with Vector3FromString.
			var save = PlayerPrefs.GetString("grownChild_" + i);
			var childPos = VectorExtensions.Vector3FromString(save);
			var childBot = MakeChild(null);
			childBot.ForceStart();
			childBot.animal.transform.position = childPos;
			var grownChild = new GrownChild(childBot, childPos);
			grownChilds.Add(grownChild);
			childBot.GrowUp();
		}
    }
	public void AddGrownChild(ChildAbility grownChild)
    {
		// The new count comes from the stored value, not the list, and then every list entry is
		// rewritten; with 2 stored and 2 listed, the third makes keys 0..2 and a count of 3.
		int count = PlayerPrefs.GetInt("grownChildsCount");
		var detailsChild = new GrownChild(grownChild, grownChild.animal.transform.position);
		grownChilds.Add(detailsChild);
		PlayerPrefs.SetInt("grownChildsCount", count + 1);
		for (int i = 0; i < grownChilds.Count; i++) 
		{
			PlayerPrefs.SetString("grownChild_" + i, grownChilds[i].position.ToString());
		}
    }

	public void RemoveGrownChild(ChildAbility grownChild)
    {
		int count = PlayerPrefs.GetInt("grownChildsCount");
		var detailsChild = new GrownChild(grownChild, grownChild.animal.transform.position);
		// Only the first entry that refers to this child is removed; the count and keys 0..n-1 are
		// then rewritten from the list.
		for (int i = 0; i < grownChilds.Count; i++)
        {
			if (grownChilds[i].child == grownChild)
            {
				grownChilds.RemoveAt(i);
				break;
            }
        }
		PlayerPrefs.SetInt("grownChildsCount", grownChilds.Count);
		for (int i = 0; i < grownChilds.Count; i++)
		{
			PlayerPrefs.SetString("grownChild_" + i, grownChilds[i].position.ToString());
		}
	}

	ChildAbility MakeChild(AllyAbility female)
    {
		var bot = Instantiate(GamePrefabs.Instance.childBot, animal.transform.position.RandomizeXZ(1) + Vector3.up * .1f, Quaternion.identity);

		Animal botAnimal = bot.GetComponent<Animal>();
		var childAbility = botAnimal.GetAbility<ChildAbility>();
		
		childs.Add(childAbility);
		// home is only assigned in Act, so children made during AbilityStart get whatever value it
		// holds then.
		childAbility.home = home;
		if (female != null) childAbility.parentFemale = female.animal;
		childAbility.parent = this;

		// Each child is registered as a deactivator of this ability.
		AddDeactivator(childAbility);

		return childAbility;
    }

	public void Fed()
    {
		// Every call resets each child's birth time; the third call grows them all and starts the
		// count again, so feeds 1, 2 and 3 trigger growth on the third.
		feedTimes++;
		foreach (var child in childs)
		{
			child.childsBirthTime = Time.time;
		}
		if (feedTimes > 2)
		{
			feedTimes = 0;
			AllGrowUp();
		}
	}

	public void AllGrowUp()
	{
		foreach (var child in childs)
		{
			child.GrowUp();
			AddGrownChild(child);
		}
		// Grown children leave the ungrown count, which is saved again so they are not respawned
		// as ungrown on load.
		childsCount -= childs.Count;
		PlayerPrefs.SetInt("childsCount", childsCount);
		childs.Clear();
		Mission.Progress(TaskType.GrowAChild, 1);
		childsTimerBar.gameObject.SetActive(false);
	}
	public void StartGrowUp()
	{
		foreach (var child in childs)
        {
			child.GrowUp();

			var ability = child.GetAbility<AllyAbility>();
			if (ability != null)
            {
				ability.ForceStart();
				if (!grownChilds.Exists(o => o.child == child))
				{
					ability.SetAlly(animal);
					getAllysAbility.allies.Add(ability);
				}
			}
		}
		childs.Clear();
		childsTimerBar.gameObject.SetActive(false);
	}
	public void AllDie()
	{
		// childs must be non-empty; the mother is taken from the first child and removed from the
		// allies before being destroyed.
		getAllysAbility.allies.Remove(childs[0].parentFemale.GetAbility<AllyAbility>());
		Destroy(childs[0].parentFemale.gameObject);
		foreach (var child in childs)
		{			
			// Damage far above any health value forces death before the map mark and the object
			// are destroyed.
			child.animal.GetAbility<Health>().ApplyDamage(100000, true, true); Destroy(child.animal.mapMark);
			Destroy(child.gameObject);
		}
		childs.Clear();
		feedTimes = 0;
		GameManager.Instance.ShowInfo("All your childs starved to death.");
		MissionManager.Instance.Reset();
		childsTimerBar.gameObject.SetActive(false);
	}
}
