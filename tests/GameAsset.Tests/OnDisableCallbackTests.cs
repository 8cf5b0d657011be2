/*
 * Checks that OnDisableCallback runs its callback exactly once, both when the object is
 * deactivated and when it is destroyed.
 */
using UnityEngine;
using Xunit;

public class OnDisableCallbackTests
{
	[Fact]
	public void RunsTheCallbackWhenTheObjectIsHidden()
	{
		EngineHost.Reset();
		var popup = new GameObject("popup");
		int calls = 0;
		popup.AddComponent<OnDisableCallback>().SetCallback(() => calls++);

		popup.SetActive(false);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void RunsTheCallbackWhenTheObjectIsDestroyed()
	{
		EngineHost.Reset();
		var popup = new GameObject("popup");
		int calls = 0;
		popup.AddComponent<OnDisableCallback>().SetCallback(() => calls++);

		Object.Destroy(popup);
		// Object.Destroy takes effect at the end of the frame, so the callback count is checked
		// only after a Step.
		EngineHost.Step();
		Assert.Equal(1, calls);
	}
}
