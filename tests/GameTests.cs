/*
 * Drives Host through its text commands, and Engine.frame directly, then reads back scene objects,
 * text meshes and the lines captured from standard output. The constructor resets the static flags
 * and points Console at a fresh StringWriter, so printed counts only that test's lines.
 * Engine.time is never reset, so timing checks measure from a start taken inside the test. Prefab
 * copies come from place, which puts them at a named object's position; the scripts on them start
 * on the next frame.
 */
using System;
using System.Collections.Generic;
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
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own writer.
	/// </summary>
	private StringWriter output=new StringWriter();
	/// <summary>
	/// Prefabs stay out of Engine.objects; tests copy them into the scene with place.
	/// </summary>
	private GameObject spider, bullet;

	public GameTests() {
		// Input.down needs no reset because each press clears it, and loading a scene clears
		// Engine.objects.
		GameOver.gameOverBool=false;
		Input.axes.Clear();
		Engine.quit=false;
		Console.SetOut(output);
	}

	/// <summary>
	/// Starts the Game scene and runs its first frame; without spiders the generator is taken out.
	/// </summary>
	private void play(bool spiders) {
		Host.start(1);
		// 0.02 / 0.02 rounds to one frame, enough for every script's Start to run before the
		// prefabs are read.
		Host.command("wait 0.02");
		GameObject generator=GameObject.FindWithTag("EnemyGenerator");
		spider=generator.GetComponent<scr_EnemyGenerator>().enemy;
		bullet=spider.GetComponent<scr_Enemy>().bullet;
		if (!spiders)
			Engine.objects.Remove(generator);
	}

	private static GameObject find(string name) {
		return Engine.objects.Find(o => o.name==name);
	}

	private static string text(string name) {
		return find(name).GetComponent<TextMesh>().text;
	}

	private int printed(string line) {
		// Counts whole matching lines only, so "sound: shot" does not match a longer line.
		return output.ToString().Split(Environment.NewLine).Count(l => l==line);
	}

	private static GameObject place(GameObject prefab, string at) {
		return (GameObject)UnityEngine.Object.Instantiate(prefab,find(at).transform.position,new Quaternion(0,0,0,1));
	}

	/// <summary>
	/// Runs frames until an object with the tag is in the scene, for at most the given time.
	/// </summary>
	private static GameObject waitFor(string tag, float seconds) {
		// At 0.02 s a frame, 2.1 seconds allows about 105 frames; the loop stops as soon as the
		// tag appears.
		for (int i=0; i<seconds/Time.deltaTime && GameObject.FindWithTag(tag)==null; i++)
			Engine.frame();
		return GameObject.FindWithTag(tag);
	}

	private static void assertFacing(GameObject o, Vector3 direction) {
		// IEEERemainder folds the difference into -180..180, so facing (1,-1) at -45 degrees
		// against a turn of 315 gives -360, which folds to 0.
		Assert.InRange(Math.IEEERemainder(Math.Atan2(direction.y,direction.x)*180/Math.PI-o.transform.eulerAngles.z,360),-2,2);
	}

	[Fact]
	public void BallKillsSpidersHeldAndInFlightAndScoresAChain() {
		play(true);
		GameObject spawned=waitFor("Enemy",2.1f);
		// Moving the spider onto the ball makes them overlap on the next frame's trigger pass.
		spawned.transform.position=find("Ball").transform.position;
		Host.command("wait 0.02");
		Assert.DoesNotContain(spawned,Engine.objects);
		Assert.Equal(1,printed("sound: deadSpider"));
		Assert.Equal("50",text("Score"));

		// The kill freed the generator's only slot, so another spider comes in.
		Assert.NotNull(waitFor("Enemy",2.1f));
		Host.command("press Throw");
		Host.command("wait 0.2");
		// The thrown ball has flown ten frames; the copy overlaps it on the next frame, and the
		// chained kill adds 100, twice the first 50.
		GameObject inFlight=place(spider,"Ball");
		Host.command("wait 0.02");
		Assert.DoesNotContain(inFlight,Engine.objects);
		Assert.Equal("150",text("Score"));
		Assert.Equal("2x",text("Multiplier"));
	}

	[Fact]
	public void MenuStartsTheGameAndBothSizeTheCameraAndQuit() {
		Host.start(0);
		Host.command("press Start");
		Assert.Equal(1,printed("scene: Game"));
		Assert.NotNull(find("Player one"));
		foreach (int level in new[] { 0, 1 }) {
			Host.start(level);
			Host.command("wait 0.02");
			// At 1280×720 this is the visible width, so orthographicSize must be about 18.05 × 720
			// / 2560 ≈ 5.077.
			Assert.Equal(18.05f,Camera.main.orthographicSize*2*Screen.width/Screen.height,3);
			foreach (string key in new[] { "escape", "end" }) {
				Host.command("press "+key);
				Assert.True(Engine.quit);
				// Cleared so that the next key and scene run frames again.
				Engine.quit=false;
			}
		}
	}

	[Fact]
	public void MenuTextBlinks() {
		Host.start(0);
		Host.command("wait 0.7");
		Assert.Equal("PRESS START",text("Press start"));
		Host.command("wait 0.2");
		Assert.Equal("",text("Press start"));
		Host.command("wait 0.8");
		Assert.Equal("PRESS START",text("Press start"));
	}

	[Fact]
	public void HeroesWalkInsideTheArenaEachOnHisHalfUntilTheRoundEnds() {
		play(false);
		Transform one=find("Player one").transform, two=find("Player two").transform;
		Host.command("axis Heroe one horizontal 1");
		Host.command("axis Heroe two vertical -1");
		Host.command("wait 2");
		// Player one starts at x -4 and walks right for 2 seconds, but stops just left of the
		// middle; Player two only moves down.
		Assert.InRange(one.position.x,-0.5f,-0.42f);
		Assert.InRange(two.position.y,-4.58f,-4.5f);
		Assert.Equal(4f,two.position.x);
		Host.command("axis Heroe one horizontal -1");
		Host.command("axis Heroe two horizontal -1");
		Host.command("wait 3");
		Assert.InRange(one.position.x,-8.58f,-8.5f);
		Assert.InRange(two.position.x,0.42f,0.5f);

		Host.command("axis Heroe one horizontal 1");
		place(bullet,"Player one");
		Host.command("wait 0.02");
		// Taken one frame after the hit, once the round is over; a further second of input must
		// not move him.
		Vector3 over=one.position;
		Host.command("wait 1");
		Assert.Equal(over,one.position);
	}

	[Fact]
	public void FeetShowAndTurnTowardTheWalk() {
		play(false);
		GameObject playerOne=find("Player one");
		Assert.False(playerOne.GetComponent<SpriteRenderer>().enabled);
		// The straight and the diagonal directions all turn the hero toward where he walks.
		foreach ((int x, int y) in new[] { (-1,0), (-1,1), (0,1), (1,1), (1,0), (1,-1), (0,-1), (-1,-1) }) {
			Host.command("axis Heroe one horizontal "+x);
			Host.command("axis Heroe one vertical "+y);
			Host.command("wait 1");
			Assert.True(playerOne.GetComponent<SpriteRenderer>().enabled);
			assertFacing(playerOne,new Vector3(x,y,0));
		}
		Assert.Equal("redanim",playerOne.GetComponent<Animator>().state);
		Host.command("axis Heroe one horizontal 0");
		Host.command("axis Heroe one vertical 0");
		Host.command("axis Heroe two vertical 1");
		Host.command("wait 0.02");
		// One still frame is enough to hide the sprite.
		Assert.False(playerOne.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("blueanim",find("Player two").GetComponent<Animator>().state);
	}

	[Fact]
	public void ThrowSendsTheBallToTheOtherHeroOnceUntilReleased() {
		play(false);
		Host.command("press Throw");
		Host.command("wait 1");
		Assert.Equal(1,printed("sound: throwed"));
		Assert.Equal(1,printed("sound: catched"));
		Assert.Equal(-3.5f,find("Ball").transform.position.x,2);
		Host.command("axis Throw 1");
		Host.command("wait 1");
		Assert.Equal(2,printed("sound: throwed"));
		Assert.Equal(4.5f,find("Ball").transform.position.x,2);
		Host.command("axis Throw 0");
		Host.command("wait 0.02");
		Host.command("axis Throw 1");
		Host.command("wait 0.02");
		Assert.Equal(3,printed("sound: throwed"));
	}

	[Fact]
	public void KillsWithinThreeSecondsChainTheMultiplier() {
		play(false);
		// Each kill is checked 2.9 s later, inside the 3-second chain, so the points run 50, 100
		// and 150: totals 50, 150 and 300.
		foreach ((string score, string label) in new[] { ("50",""), ("150","2x"), ("300","3x") }) {
			place(spider,"Ball");
			Host.command("wait 2.9");
			Assert.Equal(score,text("Score"));
			Assert.Equal(label,text("Multiplier"));
		}
		// 3.1 s after the last kill the label clears, and the next kill is worth 50 again, so the
		// total reaches 350.
		Host.command("wait 0.2");
		Assert.Equal("",text("Multiplier"));
		place(spider,"Ball");
		Host.command("wait 0.02");
		Assert.Equal("350",text("Score"));
	}

	[Fact]
	public void SpidersComeInFromTheEdgesUnderACapThatRises() {
		play(true);
		// Heroes and ball stand aside, so that no kill or hit changes the count.
		foreach (string name in new[] { "Player one", "Player two", "Ball" })
			find(name).transform.position=new Vector3(0,-20,0);
		double start=Engine.time;
		List<GameObject> seen=new List<GameObject>();
		List<double> times=new List<double>();
		// 4000 frames of 0.02 s cover 80 seconds.
		for (int i=0; i<4000; i++) {
			Engine.frame();
			foreach (GameObject spawned in Engine.objects.Where(o => o.tag=="Enemy" && !seen.Contains(o)).ToList()) {
				Assert.True(Math.Abs(spawned.transform.position.x)==11 || Math.Abs(spawned.transform.position.y)==7);
				seen.Add(spawned);
				times.Add(Engine.time-start);
			}
		}
		// Spiders spawned before 20, 40, 60 and 80 seconds total 1, 2, 4 and 7.
		Assert.Equal(new[] { 1, 2, 4, 7 },new[] { 20, 40, 60, 80 }.Select(t => times.Count(s => s<t)));
		Assert.InRange(times[0],1,2.1);
		Assert.InRange(times[3]-times[2],1,2.1);
	}

	[Fact]
	public void SpiderStopsTurnsToTheBallsHeroShootsAndWalksOn() {
		play(true);
		GameObject shot=waitFor("Bullet",60);
		// The bullet is instantiated at the shooter's exact position, which the stub's exact ==
		// can match.
		GameObject shooter=Engine.objects.Find(o => o.tag=="Enemy" && o.transform.position==shot.transform.position);
		Vector3 at=shooter.transform.position;
		Assert.InRange(at.x,-8,8);
		Assert.InRange(at.y,-3,3);
		Assert.False(shooter.GetComponent<Animator>().enabled);
		assertFacing(shooter,find("Player two").transform.position-at);
		Assert.Equal(Engine.objects.Count(o => o.tag=="Bullet"),printed("sound: shot"));

		// With every shot taken away before it lands, the spider ends its volley and walks on.
		for (int i=0; i<1000 && shooter.transform.position==at; i++) {
			// Taking every bullet out before it moves means no hero is hit, so the volley ends
			// without a game over.
			Engine.objects.RemoveAll(o => o.tag=="Bullet");
			Engine.frame();
		}
		Assert.NotEqual(at,shooter.transform.position);
		Assert.True(shooter.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void FiredBulletFliesToTheHeroItWasAimedAt() {
		play(true);
		// Player one stands aside, out of every line from a spider's stop to Player two.
		find("Player one").transform.position=new Vector3(-8.5f,4.5f,0);
		GameObject shot=waitFor("Bullet",60);
		float closest=float.MaxValue;
		for (int i=0; i<500 && Engine.objects.Contains(shot); i++) {
			closest=Math.Min(closest,Vector3.Distance(shot.transform.position,find("Player two").transform.position));
			Engine.frame();
		}
		// The hero's collider keeps the default radius 0.5 and the bullet's is 0.1, so they touch
		// under 0.6 apart.
		Assert.InRange(closest,0,0.75f);
		Assert.NotNull(find("GAME OVER"));
	}

	[Fact]
	public void BulletOnAHeroEndsTheRoundWithTheFinalScore() {
		play(false);
		place(spider,"Ball");
		Host.command("wait 0.02");
		place(bullet,"Player one");
		Host.command("wait 0.02");
		Assert.True(GameOver.gameOverBool);
		Assert.Equal("50",GameObject.FindWithTag("Score").GetComponent<TextMesh>().text);
		Assert.Equal("50",GameObject.FindWithTag("ScoreShadow").GetComponent<TextMesh>().text);

		// After the round has ended, a second hit gives no second GAME OVER, and a spider on the
		// ball is not killed.
		place(bullet,"Player two");
		GameObject late=place(spider,"Ball");
		Host.command("wait 0.02");
		Assert.Single(Engine.objects,o => o.name=="GAME OVER");
		Assert.Contains(late,Engine.objects);
		Assert.Equal("50",text("Score"));
	}

	[Fact]
	public void RestartClearsTheRoundAndReloadsTheGame() {
		play(false);
		place(spider,"Ball");
		place(bullet,"Player one");
		Host.command("wait 0.02");
		Host.command("press Restart");
		Assert.False(GameOver.gameOverBool);
		// Once from play and once from the Restart press.
		Assert.Equal(2,printed("scene: Game"));
		Assert.Null(find("GAME OVER"));
		Assert.Equal("0",text("Score"));
	}
}
