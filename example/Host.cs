// The host's part of the Unity engine, which these machines lack: builds the Menu and Game scenes
// in code as the editor would, reads the keyboard as commands from standard input and runs the
// frames. Sound and screen are text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Starts in the Menu scene, then passes each input line to command until a script quits or the
	/// input ends; quit is checked before reading, so no line is read after it.
	/// </summary>
	public static void Main() {
		start(0);
		string line;
		while (!Engine.quit && (line=Console.ReadLine())!=null)
			command(line);
	}

	/// <summary>
	/// Loads a level of the build order: 0 Menu, 1 Game.
	/// </summary>
	public static void start(int level) {
		// The array order is the build order: Application.LoadLevel(int) indexes it and
		// LoadLevel(string) searches it by name.
		Engine.levels=new (string, Action)[] { ("Menu",menu), ("Game",game) };
		Engine.load(level);
	}

	/// <summary>
	/// axis NAME VALUE, press NAME, wait SECONDS or show.
	/// </summary>
	public static void command(string line) {
		// Repeated spaces are dropped, and rest rejoins the words after the first with single
		// spaces, so a button name may contain spaces.
		string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		string rest=string.Join(" ",words.Skip(1));
		float value=0;
		// The axis name is every word between "axis" and the last one, which must parse as an
		// invariant-culture float: "axis Heroe one horizontal 1" sets "Heroe one horizontal" to 1.
		// A last word that fails to parse falls through to the unknown-command message.
		if (words.Length>2 && words[0]=="axis" && float.TryParse(words[^1],NumberStyles.Float,CultureInfo.InvariantCulture,out value))
			Input.axes[string.Join(" ",words[1..^1])]=value;
		else if (words.Length>1 && words[0]=="press") {
			// The name is down for exactly one frame and then cleared.
			Input.down.Add(rest);
			Engine.frame();
			Input.down.Clear();
		}
		else if (words.Length==2 && words[0]=="wait" && float.TryParse(rest,NumberStyles.Float,CultureInfo.InvariantCulture,out value))
			Engine.run(value);
		else if (line.Trim()=="show")
			foreach (GameObject o in Engine.objects)
				Console.WriteLine(show(o));
		else
			Console.WriteLine("unknown command, skipped: "+line);
	}

	private static string show(GameObject o) {
		// Each scene object prints as one line, such as "Ball [Ball] at (4.50, 0.00) turned 0",
		// with parts for its components added below.
		string line=string.Format(CultureInfo.InvariantCulture,"{0} [{1}] at ({2:0.00}, {3:0.00}) turned {4:0}",o.name,o.tag,o.transform.position.x,o.transform.position.y,o.transform.eulerAngles.z);
		TextMesh text=o.GetComponent<TextMesh>();
		SpriteRenderer sprite=o.GetComponent<SpriteRenderer>();
		Animator anim=o.GetComponent<Animator>();
		Camera camera=o.GetComponent<Camera>();
		if (text!=null)
			line+=" text \""+text.text+"\"";
		if (sprite!=null)
			line+=sprite.enabled ? " sprite shown" : " sprite hidden";
		if (anim!=null)
			line+=" animation "+(anim.state ?? "none")+(anim.enabled ? "" : " paused");
		if (camera!=null)
			line+=" size "+camera.orthographicSize.ToString("0.00",CultureInfo.InvariantCulture);
		return line;
	}

	private static void menu() {
		GameObject camera=make("Main Camera","MainCamera",0,0);
		camera.AddComponent<Camera>();
		camera.AddComponent<scr_menu>();
		text("Press start","Untagged","PRESS START",0,-2).AddComponent<scr_Blink>();
	}

	private static void game() {
		GameObject camera=make("Main Camera","MainCamera",0,0);
		camera.AddComponent<Camera>();
		camera.AddComponent<scr_init>();
		GameObject score=text("Score","Untagged","0",-8,4.5f);
		score.AddComponent<scr_Score>().multiplierObject=text("Multiplier","Untagged","",-6,4.5f);

		// GAME OVER and its final-score texts are prefabs. Their children list makes Instantiate
		// copy both texts. FindWithTag reaches them by the tags Score and ScoreShadow, while the
		// object named Score is Untagged.
		GameObject gameOver=text("GAME OVER","Untagged","GAME OVER",0,2,true);
		gameOver.children.Add(text("Final score","Score","",0,1,true));
		gameOver.children.Add(text("Final score shadow","ScoreShadow","",0.05f,0.95f,true));
		// Both heroes share the GAME OVER prefab and the score object, and differ only in x and
		// playerOne.
		GameObject playerOne=hero("Player one",-4,true,gameOver,score);
		GameObject playerTwo=hero("Player two",4,false,gameOver,score);

		GameObject ball=make("Ball","Ball",4.5f,0);
		ball.AddComponent<AudioSource>();
		ball.AddComponent<Collider2D>().radius=0.3f;
		scr_Ball scrBall=ball.AddComponent<scr_Ball>();
		scrBall.PlayerOne=playerOne;
		scrBall.PlayerTwo=playerTwo;
		scrBall.score=score;
		scrBall.deadSpider=clip("deadSpider");
		scrBall.throwed=clip("throwed");
		scrBall.catched=clip("catched");
		scrBall.speed=15;

		// The spider prefab holds the bullet prefab, and the generator, the only one of the three
		// in the scene, holds the spider.
		GameObject bullet=make("Bullet","Bullet",0,0,true);
		bullet.AddComponent<Collider2D>().radius=0.1f;
		bullet.AddComponent<scr_Bullet>().speed=6;
		GameObject spider=make("Spider","Enemy",0,0,true);
		spider.AddComponent<Collider2D>().radius=0.4f;
		// Play only records the state name; copies carry it because Instantiate clones each
		// component memberwise.
		spider.AddComponent<Animator>().Play("spideranim");
		spider.AddComponent<AudioSource>();
		scr_Enemy enemy=spider.AddComponent<scr_Enemy>();
		enemy.bullet=bullet;
		enemy.shot=clip("shot");
		enemy.speed=0.04f;
		enemy.rotationSpeed=10;
		make("Enemy generator","EnemyGenerator",0,0).AddComponent<scr_EnemyGenerator>().enemy=spider;
	}

	private static GameObject hero(string name, float x, bool playerOne, GameObject gameOver, GameObject score) {
		GameObject o=make(name,"Player",x,0);
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Collider2D>();
		o.AddComponent<SpriteRenderer>();
		scr_Controls controls=o.AddComponent<scr_Controls>();
		controls.playerOne=playerOne;
		controls.walkSpeed=200;
		scr_FootAnimations feet=o.AddComponent<scr_FootAnimations>();
		feet.playerOne=playerOne;
		// The foot script drives the hero's own Animator, so its state is what show prints.
		feet.anim=o.AddComponent<Animator>();
		scr_Player player=o.AddComponent<scr_Player>();
		player.gameOver=gameOver;
		player.Score=score;
		return o;
	}

	/// <summary>
	/// A prefab is made but left out of the scene, for the scripts to instantiate.
	/// </summary>
	private static GameObject make(string name, string tag, float x, float y, bool prefab=false) {
		GameObject o=new GameObject(name);
		o.tag=tag;
		o.transform.position=new Vector3(x,y,0);
		// Only objects in Engine.objects get frames, triggers and FindWithTag.
		if (!prefab)
			Engine.objects.Add(o);
		return o;
	}

	private static GameObject text(string name, string tag, string value, float x, float y, bool prefab=false) {
		GameObject o=make(name,tag,x,y,prefab);
		o.AddComponent<TextMesh>().text=value;
		return o;
	}

	private static AudioClip clip(string name) {
		// The clip carries only a name, which AudioSource prints as "sound: name".
		return new AudioClip { name=name };
	}
}
