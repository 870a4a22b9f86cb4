/*
 * Lets an animal bite food that enters its trigger collider. Food items that pass CheckItem become
 * activators. Each Act takes the first activator whose food is not fully eaten, plays the eat
 * animation and bites it, then drops that item once its progress reaches 1. Ate credits a whole
 * eaten food: it adds satiety by size and, for the player, counts one Eat mission task.
 */
using UnityEngine;

//поедание: кусает еду в зоне досягаемости
public class EatAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float biteDamage = 1;
    public float satietyPerSize = 20;

    public Food food;
    GameObject foodItem;

    public override void AbilityStart()
    {
        base.AbilityStart();

        triggerCollider.itemCheckers.Add(this);
    }

    public override bool CheckItem(GameObject item)
    {
        //доеденная еда (её ещё не уничтожили) больше не берётся
        if (!item.CompareTag("food") || Food.Check(item).progress >= 1)
            return false;

        AddActivator(item);
        return true;
    }

    public override void UncheckItem(GameObject item)
    {
        RemoveActivator(item);
    }

    public override void Act()
    {
        base.Act();

        NextFood();
        if (food == null)
            return;

        animal.animator.SetTrigger("eat");
        // The bite grows with level: at level 2 with biteDamage 1 it deals 3.
        food.Eat(this, biteDamage * (level + 1));

        if (food.progress >= 1)
        {
            RemoveActivator(foodItem);
            food = null;
        }
    }

    //кусаем недоеденную еду в зоне досягаемости
    void NextFood()
    {
        foreach (object activator in activators)
        {
            foodItem = activator as GameObject;
            food = Food.Check(foodItem);
            if (food != null && food.progress < 1)
                return;
        }
        food = null;
    }

    //еда съедена целиком
    public void Ate(float size)
    {
        GetAbility<Satiety>().Value += size * satietyPerSize;

        if (playerAbility)
            Mission.Progress(TaskType.Eat, 1);
    }
}
