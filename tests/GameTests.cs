using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void FlagStepsThroughItsTexturesAndWithoutThemDoesNothing() {
		Application.LoadLevel("Level1");
		GameObject flag = new GameObject("Flag");
		Material material = flag.AddComponent<Renderer>().material;
		ChangeTexture change = flag.AddComponent<ChangeTexture>();
		change.textures = new[] { new Texture { name = "flag1" }, new Texture { name = "flag2" }, new Texture { name = "flag3" } };
		for (int i = 0; i < 40; i++) {
			Application.RunFrame();
			int step = Mathf.FloorToInt(Time.time / change.changeInterval);
			Assert.Same(change.textures[step % 3], material.mainTexture);
		}
		Texture last = material.mainTexture;
		change.textures = new Texture[0];
		Application.RunFrame();
		Assert.Same(last, material.mainTexture);
	}
}
