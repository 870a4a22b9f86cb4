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

        food = Food.Check(item);
        foodItem = item;
        AddActivator(item);
        return true;
    }

    public override void UncheckItem(GameObject item)
    {
        if (RemoveActivator(item))
        {
            food = null;
        }
    }

    public override void Act()
    {
        base.Act();

        NextFood();
        if (food == null)
            return;

        animal.animator.SetTrigger("eat");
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
        food = null;
        foreach (object activator in activators)
        {
            GameObject item = activator as GameObject;
            if (item != null && Food.Check(item).progress < 1)
            {
                food = Food.Check(item);
                foodItem = item;
                return;
            }
        }
    }

    //еда съедена целиком
    public void Ate(float size)
    {
        GetAbility<Satiety>().Value += size * satietyPerSize;

        if (playerAbility)
            Mission.Progress(TaskType.Eat, 1);
    }
}
