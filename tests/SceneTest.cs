using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTest
{
	[Fact]
	public void Smoke()
	{
		Host.BuildScene();
		Assert.Equal(10001, DateFile.instance.MianActorID());
	}
}
