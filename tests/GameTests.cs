using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes through the real scripts: commands as a player types them,
/// then objects and printed lines read back. The engine's state is static, so tests run one at a time.
/// </summary>
public class GameTests {
	private StringWriter output=new StringWriter();

	public GameTests() {
		GameOver.gameOverBool=false;
		Input.axes.Clear();
		Engine.quit=false;
		Console.SetOut(output);
	}

	private static GameObject find(string name) {
		return Engine.objects.Find(o => o.name==name);
	}

	private static string text(string name) {
		return find(name).GetComponent<TextMesh>().text;
	}

	private int printed(string line) {
		return output.ToString().Split(Environment.NewLine).Count(l => l==line);
	}

	/// <summary>
	/// Places a spider from the generator's prefab on the ball.
	/// </summary>
	private static GameObject spiderOnBall() {
		GameObject spider=GameObject.FindWithTag("EnemyGenerator").GetComponent<scr_EnemyGenerator>().enemy;
		return (GameObject)UnityEngine.Object.Instantiate(spider,find("Ball").transform.position,new Quaternion(0,0,0,1));
	}

	/// <summary>
	/// Runs frames until an object with the tag is in the scene, for at most the given time.
	/// </summary>
	private static GameObject waitFor(string tag, float seconds) {
		for (int i=0; i<seconds/Time.deltaTime && GameObject.FindWithTag(tag)==null; i++)
			Engine.frame();
		return GameObject.FindWithTag(tag);
	}

	[Fact]
	public void BallKillsSpidersHeldAndInFlightAndScoresAChain() {
		Host.start(1);
		GameObject spawned=waitFor("Enemy",2.1f);
		spawned.transform.position=find("Ball").transform.position;
		Host.command("wait 0.02");
		Assert.DoesNotContain(spawned,Engine.objects);
		Assert.Equal(1,printed("sound: deadSpider"));
		Assert.Equal("50",text("Score"));

		// The kill freed the generator's only slot, so another spider comes in.
		Assert.NotNull(waitFor("Enemy",2.1f));
		Host.command("press Throw");
		Host.command("wait 0.2");
		GameObject inFlight=spiderOnBall();
		Host.command("wait 0.02");
		Assert.DoesNotContain(inFlight,Engine.objects);
		Assert.Equal("150",text("Score"));
		Assert.Equal("2x",text("Multiplier"));
	}

	[Fact]
	public void FeetShowAndTurnTowardTheWalk() {
		Host.start(1);
		Host.command("wait 0.02");
		GameObject playerOne=find("Player one");
		Assert.False(playerOne.GetComponent<SpriteRenderer>().enabled);
		// The straight and the diagonal directions all turn the hero toward where he walks.
		foreach ((int x, int y) in new[] { (-1,0), (-1,1), (0,1), (1,1), (1,0), (1,-1), (0,-1), (-1,-1) }) {
			Host.command("axis Heroe one horizontal "+x);
			Host.command("axis Heroe one vertical "+y);
			Host.command("wait 1");
			Assert.True(playerOne.GetComponent<SpriteRenderer>().enabled);
			Assert.Equal((Math.Atan2(y,x)*180/Math.PI+360)%360,playerOne.transform.eulerAngles.z,0.5);
		}
		Assert.Equal("redanim",playerOne.GetComponent<Animator>().state);
		Host.command("axis Heroe one horizontal 0");
		Host.command("axis Heroe one vertical 0");
		Host.command("axis Heroe two vertical 1");
		Host.command("wait 0.02");
		Assert.False(playerOne.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("blueanim",find("Player two").GetComponent<Animator>().state);
	}
}
