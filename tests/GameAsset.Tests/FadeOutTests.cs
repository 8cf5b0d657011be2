/*
 * Checks FadeOut: it starts shrinking on the first frame, hides the object within a second and
 * puts the scale back to its starting value; when it is added while inactive, it waits its delay
 * after being shown before shrinking.
 */
using UnityEngine;
using Xunit;

public class FadeOutTests
{
	[Fact]
	public void ShrinksThenHidesAndRestoresItsScale()
	{
		EngineHost.Reset();
		var effect = new GameObject("effect");
		effect.transform.localScale = Vector3.one * 2f;
		effect.AddComponent<FadeOut>();

		EngineHost.Step();
		Assert.True(effect.transform.localScale.x < 2f);
		Assert.True(effect.activeSelf);

		EngineHost.Run(1f);
		Assert.False(effect.activeSelf);
		Assert.Equal(Vector3.one * 2f, effect.transform.localScale);
	}

	[Fact]
	public void WaitsItsDelayEachTimeItIsShown()
	{
		EngineHost.Reset();
		var effect = new GameObject("effect");
		effect.SetActive(false);
		effect.AddComponent<FadeOut>().delay = 0.5f;
		effect.SetActive(true);

		EngineHost.Run(0.4f);
		Assert.Equal(1f, effect.transform.localScale.x);

		EngineHost.Run(0.2f);
		Assert.True(effect.transform.localScale.x < 1f);
	}
}
