using UnityEngine.UI;

//абилка с кнопкой: кнопка видна, пока абилка активна
public class ActiveAbility : Ability
{
	public Button button;
	public btnCd buttonCoolDown;

	public override void AbilityStart()
	{
		if (button != null)
			button.onClick.AddListener(Act);
		base.AbilityStart();
	}

	protected override void UpdateState()
	{
		base.UpdateState();
		if (playerAbility && button != null)
			button.gameObject.SetActive(active);
	}

	protected virtual void Update()
	{
		//уничтоженный объект (съеденная еда) больше не активирует
		if (activators.RemoveAll(a => a is UnityEngine.Object && (UnityEngine.Object)a == null) > 0)
			UpdateState();
	}
}
