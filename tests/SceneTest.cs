using UnityEngine;
using Xunit;

// The scripts' flags are static and the engine stand-in holds one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

// Each test starts the example's scene with the scripts' flags as a fresh start has them.
public abstract class SceneTest {
	protected Game game;

	protected SceneTest () {
		bookanimation.bookNr=0;
		bookanimation.reading=false;
		bookanimation.flyToMiddle=bookanimation.flyToLeft=bookanimation.flyToRight=false;
		bookanimation.readToMe=bookanimation.readSelf=bookanimation.autoPlay=false;
		bookanimation.settings=true;
		game=new Game();
	}

	// Types the commands as the example takes them.
	protected void Do (params string[] lines) {
		foreach (string line in lines)
			Assert.Null(game.Do(line));
	}
}
