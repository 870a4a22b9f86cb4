/*
 * Base of every animal ability, whose on/off state comes from two lists of tokens. Deactivators
 * switch an ability off, and its whole game object with it. Activators matter only to
 * ActiveAbility subclasses, which need at least one before they turn on. Each add or remove calls
 * UpdateState, which flips active and calls OnActivate or OnDeactivate only on a real change.
 * AbilityStart marks the ability started, and ForceStart lets other code run it early without
 * running it twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//базовая абилка: висит на своём дочернем объекте животного
public class Ability : MonoBehaviour
{
	[HideInInspector]
	public Animal animal;
	public int level;

	//активна, когда нет деактиваторов (и, для ActiveAbility, есть хотя бы один активатор)
	public bool active { get; private set; }

	[System.NonSerialized]
	public List<object> activators = new List<object>();
	List<object> deactivators = new List<object>();
	bool started, enabledOnce;

	public bool playerAbility { get { return animal is Player; } }
	public bool inMenu { get { return SceneManager.GetActiveScene().buildIndex == 0; } }

	//объект включили снова (BotManager прячет далёких ботов): его корутины остановлены, запускаем заново
	void OnEnable()
	{
		// enabledOnce skips the first enable, so OnActivate is not called before AbilityStart has
		// set the state.
		if (enabledOnce && active) OnActivate();
		enabledOnce = true;
	}

	public virtual void AbilityAwake() { }

	public virtual void AbilityStart()
	{
		started = true;
		UpdateState();
	}

	public void ForceStart()
	{
		if (!started)
			AbilityStart();
	}

	public virtual void Act() { }
	public virtual bool CheckItem(GameObject item) { return false; }
	public virtual void UncheckItem(GameObject item) { }
	public virtual void UpdateLevel() { }

	public virtual void AnimalOnCollisionEnter(Collision col) { }
	public virtual void AnimalOnCollisionStay(Collision col) { }
	public virtual void AnimalOnCollisionExit(Collision col) { }

	public void AddActivator(object activator)
	{
		// Duplicate activators are ignored, so one object counts once however often a trigger
		// reports it.
		if (!activators.Contains(activator))
			activators.Add(activator);
		UpdateState();
	}

	public bool RemoveActivator(object activator)
	{
		bool removed = activators.Remove(activator);
		UpdateState();
		return removed;
	}

	public void ClearActivators()
	{
		activators.Clear();
		UpdateState();
	}

	public void AddDeactivator(object deactivator)
	{
		if (!deactivators.Contains(deactivator))
			deactivators.Add(deactivator);
		UpdateState();
	}

	public void RemoveDeactivator(object deactivator)
	{
		deactivators.Remove(deactivator);
		UpdateState();
	}

	protected virtual void UpdateState()
	{
		// Example: a plain Ability with no deactivators is active; an ActiveAbility with no
		// deactivators but no activators stays inactive; one foreign deactivator switches its
		// object off after OnDeactivate has run.
		bool free = deactivators.Count == 0;
		//выключившая себя сама абилка (SprintAbility) остаётся на включённом объекте: её Update включает её снова
		bool onlySelf = deactivators.Count == 1 && deactivators[0] == (object)this;
		// The object is switched on before OnActivate, so coroutines started there run on an
		// active object.
		if (free || onlySelf)
			gameObject.SetActive(true);

		bool newActive = free && (!(this is ActiveAbility) || activators.Count > 0);
		if (newActive != active)
		{
			active = newActive;
			if (active) OnActivate();
			else OnDeactivate();
		}

		if (!free && !onlySelf)
			gameObject.SetActive(false);
	}

	protected virtual void OnActivate() { }
	protected virtual void OnDeactivate() { }

	public T GetAbility<T>() where T : Ability
	{
		return animal.GetAbility<T>();
	}

	public List<T> GetAbilities<T>() where T : Ability
	{
		return animal.GetAbilities<T>();
	}
}
