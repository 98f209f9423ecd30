using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The three scenes in build order, built from the game's classes with their inspector fields set
/// as the scene files set them. Windows, labels and buttons are named after the fields that hold
/// them; each button sends its click to the handler that the scene's button calls.
/// </summary>
public static class Scenes {
	public const int LevelCount = 15;

	public static readonly (string name, Action build)[] All = {
		("0.Loading", BuildLoading),
		("1.Menu", BuildMenu),
		("2.GamePlay", BuildGamePlay)
	};

	static void BuildLoading() {
		var loading = new GameObject("Loading");
		LoadingLevel loadingLevel = loading.AddComponent<LoadingLevel>();
		loadingLevel.isLoadingStart = true;
		loadingLevel.progressBar = Slider("progressBar", loading);
		loading.AddComponent<StartAppBackPlugin>();
	}

	static void BuildMenu() {
		var root = new GameObject("StartMenuManager");
		StartMenuManager menu = root.AddComponent<StartMenuManager>();
		Sound("music", root);
		menu.gameWindow = Child("gameWindow", root, true);
		Button("0", menu.gameWindow, root, "BtnClickPlay");
		Button("1", menu.gameWindow, root, "BtnClickPlay");
		menu.btnContinue = Button("Continue", menu.gameWindow, root, "BtnClickContinue");
		Button("Help", menu.gameWindow, root, "BtnClickHelp");
		Button("HighScore", menu.gameWindow, root, "BtnClickHighScore");
		GameObject sound = Button("Sound", menu.gameWindow, root, "BtnClickSound");
		// The lock sprite over the sound button; its label shows it on the screen.
		menu.SoundLock = Label("SoundLock", sound, "sound off").gameObject;
		Button("Exit", menu.gameWindow, root, "BtnClickExit");
		menu.helpWindow = Child("helpWindow", root, false);
		Button("Close", menu.helpWindow, root, "BtnCloseHelp");
		GameObject highScoreWindow = Child("highScoreWindow", root, false);
		menu.highScore = new HightScore {
			highScoreWindow = highScoreWindow,
			lblLatestLevel = Label("lblLatestLevel", highScoreWindow),
			lblLatestScore = Label("lblLatestScore", highScoreWindow),
			lblBestLevel = Label("lblBestLevel", highScoreWindow),
			lblBestScore = Label("lblBestScore", highScoreWindow)
		};
		Button("Close", highScoreWindow, root, "BtnCloseHelp");
	}

	static void BuildGamePlay() {
		var root = new GameObject("GamePlay");
		GamePlay game = root.AddComponent<GamePlay>();
		game.soundGame = new SoundGame {
			clipSelection = Clip("clipSelection"),
			clipCorrect = Clip("clipCorrect"),
			clipWrong = Clip("clipWrong"),
			clipLevelCompleted = Clip("clipLevelCompleted"),
			clipLevelLoaded = Clip("clipLevelLoaded"),
			clipLevelSwap = Clip("clipLevelSwap"),
			clipTrue = Clip("clipTrue"),
			actionSound = Sound("actionSound", root),
			levelSound = Sound("levelSound", root)
		};

		GameObject hud = Child("hudWindow", root, true);
		game.hudGame = new HUDGame {
			hudWindow = hud,
			txtlevel = Label("txtlevel", hud),
			txtsearch = Label("txtsearch", hud),
			txtswap = Label("txtswap", hud),
			txtscore = Label("txtscore", hud),
			lblMode = Label("lblMode", hud),
			timeLine = Slider("timeLine", hud),
			lblNameItem = FloatingText("lblNameItem", hud),
			scoreText = FloatingText("scoreText", hud)
		};
		Button("Pause", hud, root, "BtnClickPause");
		Button("Search", hud, root, "ButtonClickSearch");
		Button("Swap", hud, root, "ButtonClickSwap");
		game.listItems = Child("listItems", hud, true).transform;

		game.loadingWindow = Child("loadingWindow", root, true);
		LoadingLevel loadingLevel = game.loadingWindow.AddComponent<LoadingLevel>();
		loadingLevel.isLoadingStart = false;
		loadingLevel.progressBar = Slider("progressBar", game.loadingWindow);

		GameObject completed = Child("completedWindow", root, false);
		game.completedGame = new CompletedGame {
			completedWindow = completed,
			txtTitle = Label("txtTitle", completed),
			txtScore = Label("txtScore", completed),
			txtDescription = Label("txtDescription", completed),
			btnNext = Button("Next", completed, root, "BtnClickNextLevel")
		};
		Button("Home", completed, root, "BtnClickHome");

		GameObject failed = Child("failedWindow", root, false);
		game.failedGame = new FailedGame {
			failedWindow = failed,
			txtTitle = Label("txtTitle", failed),
			txtScore = Label("txtScore", failed),
			txtDescription = Label("txtDescription", failed)
		};
		Button("Replay", failed, root, "BtnClickReplay");
		Button("Home", failed, root, "BtnClickHome");

		GameObject paused = Child("pausedWindow", root, false);
		game.pausedGame = new PauseGame {
			pausedWindow = paused,
			txtlevel = Label("txtlevel", paused),
			txtScore = Label("txtScore", paused)
		};
		Button("Continue", paused, root, "BtnClickContinuePause");
		Button("Home", paused, root, "BtnClickHome");

		GameObject over = Child("gameOverWindow", root, false);
		game.overGame = new GameOver {
			gameOverWindow = over,
			txtlevel = Label("txtlevel", over),
			txtScore = Label("txtScore", over)
		};
		Button("Home", over, root, "BtnClickHome");

		// Prefabs sit under an inactive holder, so nothing on them runs.
		GameObject prefabs = Child("prefabs", root, false);
		GameObject effect = Child("effect", prefabs, true);
		effect.AddComponent<UISprite>();
		GameObject tile = Child("item", prefabs, true);
		tile.AddComponent<UISprite>();
		ItemScript item = tile.AddComponent<ItemScript>();
		item.tAlpha = tile.AddComponent<TweenAlpha>();
		item.tScale = tile.AddComponent<TweenScale>();
		item.selectedObj = Child("selected", tile, false);
		item.effectPrefab = effect;
		game.pathPrefab = Child("path", prefabs, true);
		game.pathPrefab.AddComponent<UISprite>();
		game.pointPrefab = Child("point", prefabs, true);
		game.pointPrefab.AddComponent<UISprite>();

		game.listLevel = Enumerable.Range(0, LevelCount)
			.Select(i => new LevelDetail { level = i, directionType = (LevelDetail.DirectionMove)i })
			.ToArray();
		// Tile types run from 0 to unlockItem.
		int types = game.listLevel.Max(level => level.unlockItem) + 1;
		game.items = new ItemDetail {
			itemPrefab = tile,
			listNames = Enumerable.Range(0, types).Select(i => "item" + i).ToArray()
		};
	}

	static GameObject Child(string name, GameObject parent, bool active) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static GameObject Button(string name, GameObject parent, GameObject target, string handler) {
		GameObject button = Child(name, parent, true);
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = handler;
		return button;
	}

	static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel label = Child(name, parent, true).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISlider Slider(string name, GameObject parent) {
		return Child(name, parent, true).AddComponent<UISlider>();
	}

	static AudioSource Sound(string name, GameObject parent) {
		return Child(name, parent, true).AddComponent<AudioSource>();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static ScoreText FloatingText(string name, GameObject parent) {
		GameObject text = Label(name, parent).gameObject;
		ScoreText scoreText = text.AddComponent<ScoreText>();
		scoreText.tweenAl = text.AddComponent<TweenAlpha>();
		scoreText.tweenScale = text.AddComponent<TweenScale>();
		return scoreText;
	}
}
