using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void NewPlayerGetsTheStartingPurseLivesAndFullHealth()
	{
		Engine.BuildScene(() => {
			GameObject manager = new GameObject("Manager");
			manager.tag = "Manager";
			manager.AddComponent<Master>();
			manager.AddComponent<PlaneMaster>();
			manager.AddComponent<UIManager>();
		});
		Engine.Step(0.05f);

		Save.getPlayerDate();
		PlaneMaster.NewPlayerData();

		Assert.Equal(Save.newPlayerMoney, PlaneMaster.Money);
		Assert.Equal(PlaneMaster.MaxLift, PlaneMaster.Life);
		Assert.Equal(PlaneMaster.MAXHEALTH, PlaneMaster.Health);
		Assert.Same(UIManager.self, GameObject.FindWithTag("Manager").GetComponent<UIManager>());
		Assert.Empty(Engine.Errors);
	}
}
