using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>
/// Builds the Home, Ready and Main scenes in code, with the objects, tags, layers and fields the
/// scripts use, as the Unity player would load them from scene files.
/// </summary>
public static class Scenes
{
	public const int Ground = 8, Brick = 9, Hero = 10, Enemy = 11, Item = 12, Bullet = 13, Head = 14;
	const int Solid = (1 << Ground) | (1 << Brick);
	public static readonly Dictionary<string, string> names = new Dictionary<string, string>();
	public static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	public static readonly List<UILabel> labels = new List<UILabel>();
	public static readonly List<UISprite> sprites = new List<UISprite>();
	public static readonly List<GameObject> popups = new List<GameObject>();

	public static string D(string encoded) { return EncryptManager.getInstance().decode(encoded); }

	/// <summary>Starts the game afresh: registers the scenes and the sound prefab, then loads Home.</summary>
	public static void Start()
	{
		Engine.Reset();
		Register("Home", "Kg4DFw==", BuildHome);
		Register("Ready", "MAQPFgw=", BuildReady);
		Register("Main", "LwAHHA==", BuildMain);
		GameObject resources = Make("Resources");
		resources.SetActive(false);
		Object.DontDestroyOnLoad(resources);
		Engine.RegisterResource(D("MQ4bHBEiCB4IHwcT"), SoundPrefab(resources));
		Engine.LoadScene(D("Kg4DFw=="));
	}

	static void Register(string label, string encoded, System.Action build)
	{
		names[D(encoded)] = label;
		Engine.RegisterScene(D(encoded), () =>
		{
			buttons.Clear();
			labels.Clear();
			sprites.Clear();
			popups.Clear();
			build();
		});
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Popup(GameObject go)
	{
		go.SetActive(false);
		popups.Add(go);
		return go;
	}

	static UILabel Label(string name)
	{
		UILabel label = Make(name).AddComponent<UILabel>();
		labels.Add(label);
		return label;
	}

	static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, int layer, string tag = "Untagged")
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		go.layer = layer;
		go.tag = tag;
		return box;
	}

	static GameObject SoundPrefab(GameObject resources)
	{
		GameObject go = Make("SoundManager", resources);
		PriraDor.SoundManager sound = go.AddComponent<PriraDor.SoundManager>();
		foreach (System.Reflection.FieldInfo f in typeof(PriraDor.SoundManager).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, Make(f.Name, go).AddComponent<AudioSource>());
		return go;
	}

	static void BuildHome()
	{
		HomeScene home = Make("HomeScene").AddComponent<HomeScene>();
		home.popupExit = Popup(Make("PopupExit"));
		Make("HomeButton").AddComponent<HomeButton>();
		PopupSetting setting = Popup(Make("PopupSetting")).AddComponent<PopupSetting>();
		setting.btn_sound = Make("btn_sound", setting.gameObject);
		setting.btn_music = Make("btn_music", setting.gameObject);
		sprites.Add(Make("icon", setting.btn_sound).AddComponent<UISprite>());
		sprites.Add(Make("icon", setting.btn_music).AddComponent<UISprite>());
		buttons["Setting"] = setting.gameObject;
		ShowAdmob admob = Make("ShowAdmob").AddComponent<ShowAdmob>();
		admob.banerUnitId = D("Ky89Nyc7NjEnPDAuJzYqLSg+Jz0wPi82KjonOT0nKyUxOjA9LA==");
		admob.interUnitId = D("Ky89Nyc7NjEnPDAuJzYqJickLCoxNScmPC4lLyg8PTQgOyEwIDQ2MCczKw==");
	}

	static void BuildReady()
	{
		ReadyScene ready = Make("ReadyScene").AddComponent<ReadyScene>();
		ready.numLifeCenter = Label("numLifeCenter");
		ready.numLevelCenter = Label("numLevelCenter");
		ready.numLevelTop = Label("numLevelTop");
		ready.numScoreTop = Label("numScoreTop");
		ready.numCoinTop = Label("numCoinTop");
	}

	static void BuildMain()
	{
		MainScene main = Make("MainScene").AddComponent<MainScene>();
		main.cameraObj = Make("Camera").transform;
		main.cameraObj.localPosition = new Vector3(0f, 0f, -10f);
		main.postLeftCamera = Make("postLeftCamera", main.cameraObj.gameObject, -3.2f, -1.8f).transform;
		main.postRightCamera = Make("postRightCamera", main.cameraObj.gameObject, 3.2f, -1.8f).transform;
		main.textScore = Label("textScore");
		main.textCoin = Label("textCoin");
		main.TextMap = Label("TextMap");
		main.textTime = Label("textTime");
		main.mask_HeadTrigger = 1 << Brick;
		main.mask_DefaultMap = Solid;
		main.layerEnemy = (1 << Enemy) | (1 << Head);
		main.popupPause = Popup(Make("PopupPause"));
		main.popupPause.AddComponent<PopupPause>();
		PopupWin win = Popup(Make("PopupWin")).AddComponent<PopupWin>();
		win.btn_Next = Make("btn_Next", win.gameObject);
		win.lLevelMax = Make("lLevelMax", win.gameObject);
		win.lLevelMax.SetActive(false);
		win.effectWin = Make("effectWin", win.gameObject);
		main.popupWin = win.gameObject;
		main.popupLose = Popup(Make("PopupLose"));
		main.popupLose.AddComponent<PopupLose>();
		main.moveButton_Parent = Make("moveButton_Parent");
		main.btn_PlayerLeft = Make("Left", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerRight = Make("Right", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerJump = Make("Jump", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerDown = Make("Down", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerShoot = Make("Shoot", main.moveButton_Parent).AddComponent<ETCButton>();
		Make("MainButton").AddComponent<MainButton>();
		main.Ins_Obj_Parent = Make("Ins_Obj_Parent");
		main.effectWinObj = Make("effectWinObj");
		main.effectWinObj.SetActive(false);

		GameObject prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		main.textCoinAdd_obj = Make("textCoinAdd", prefabs);
		main.textCoinAdd_obj.AddComponent<tk2dTextMesh>();
		main.textCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
		main.spriteCoinAdd_obj = Make("spriteCoinAdd", prefabs);
		main.spriteCoinAdd_obj.AddComponent<tk2dSprite>();
		main.spriteCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.coin;
		main.bulletEnemy4 = Make("bulletEnemy4", prefabs);
		Box(main.bulletEnemy4, 0.16f, 0.16f, true, Bullet, D("IBQCHhAbLB4MFRs="));
		main.bulletEnemy4.AddComponent<BulletEnemy_Controller>();
		main.s1Up = Make("s1Up", prefabs);
		main.effectAnItem = Make("effectAnItem", prefabs);
		GameObject mushroom = Make("mushroom", prefabs);
		Box(mushroom, 0.3f, 0.3f, true, Item, D("LAADLSUHBh4ODA0="));
		mushroom.AddComponent<CharacterController2D>().platformMask = Solid;
		mushroom.AddComponent<Item_Nam_Controller>().groundMaskBrick = 1 << Brick;
		GameObject flower = Make("flower", prefabs);
		Box(flower, 0.3f, 0.3f, true, Item, D("Kg4P"));
		flower.AddComponent<Item_Hoa_Controller>();
		GameObject star = Make("star", prefabs);
		Box(star, 0.3f, 0.3f, true, Item, D("MQAB"));
		star.AddComponent<CharacterController2D>().platformMask = Solid;
		star.AddComponent<Item_Sao_Controller>().groundMaskBrick = 1 << Brick;

		GameObject hero = Make("Player", null, -2f, -1.3f);
		Box(hero, 0.3f, 0.4f, false, Hero, D("Mg0PCxAd"));
		hero.AddComponent<tk2dSprite>();
		hero.AddComponent<tk2dSpriteAnimator>();
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<CharacterController2D>().platformMask = Solid;
		PlayerController player = hero.AddComponent<PlayerController>();
		player.shieldObj = Make("shield", hero);
		player.shieldObj.AddComponent<ShieldRotate>().typeRotate = TypeRotate.Right;
		player.shieldObj.SetActive(false);
		player.bullet_Obj = Make("bullet", prefabs);
		Box(player.bullet_Obj, 0.08f, 0.08f, true, Bullet);
		player.bullet_Obj.AddComponent<CharacterController2D>().platformMask = Solid;
		BulletPlayer_Controller bullet = player.bullet_Obj.AddComponent<BulletPlayer_Controller>();
		bullet.bulletMask = 1 << Enemy;
		bullet.bulletDoiHuong = 1 << Brick;

		for (int n = 1; n <= 11; n++)
			typeof(MainScene).GetField("level" + n).SetValue(main, Level(n, mushroom, flower, star));
	}

	/// <summary>One layout for every level: ground with a gap, five blocks, a wall, one enemy of each type, a hiding enemy, two pipes and the flag.</summary>
	static GameObject Level(int n, GameObject mushroom, GameObject flower, GameObject star)
	{
		GameObject root = Make("level" + n);
		root.SetActive(false);
		Box(Make("groundA", root, 8f, -2f), 24f, 1f, false, Ground);
		Box(Make("groundB", root, 40f, -2f), 38f, 1f, false, Ground);
		Block(root, 0f, 3, null);
		Block(root, 2f, 0, mushroom);
		Block(root, 4f, 0, flower);
		Block(root, 6f, 0, star);
		Block(root, 8f, 0, null);
		Box(Make("wall", root, 10f, -1.2f), 0.32f, 0.6f, false, Brick);
		Foe(root, TypeEnemy.Enemy1, 12f, -1.34f, "Jw8LHww=");
		Foe(root, TypeEnemy.Enemy2, 14f, -1.34f, "Jw8LHww=");
		Foe(root, TypeEnemy.Enemy3, 16f, -1.34f, "Jw8LHwxd");
		Foe(root, TypeEnemy.Enemy4, 18f, -0.5f, "Jw8LHwxd");
		GameObject hoa = Make("EnemyHoa", root, 24f, -1.75f);
		Box(hoa, 0.3f, 0.4f, true, Enemy, D("Kg4PMxs7ARkd"));
		hoa.AddComponent<EnemyHoaController>();
		Box(Make("pipeNgang", root, 30.5f, -1.1f), 0.4f, 0.8f, false, Brick);
		Pipe(root, TypeMatCong.Ngang, 30.1f, -1.3f, n);
		Box(Make("pipeDoc", root, 34f, -1.1f), 0.6f, 0.8f, false, Brick);
		Pipe(root, TypeMatCong.Doc, 34f, -0.5f, n);
		Box(Make("flag", root, 40f, 0f), 0.2f, 3f, true, 0, D("IQ4aMRo="));
		Make(D("LgAtHTkKHxUF") + n, root, 40f, 1f).AddComponent<CotCoControler>();
		return root;
	}

	static void Block(GameObject level, float x, int coins, GameObject item)
	{
		GameObject go = Make("brick" + x, level, x, 0f);
		Box(go, 0.32f, 0.32f, false, Brick, D("IBMHER4="));
		Brick_Item_Controller block = go.AddComponent<Brick_Item_Controller>();
		block.numCoin = coins;
		block.item_Obj = item;
	}

	static void Foe(GameObject level, TypeEnemy type, float x, float y, string tag)
	{
		GameObject go = Make(type.ToString(), level, x, y);
		Box(go, 0.32f, 0.32f, true, Enemy, D(tag));
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CharacterController2D>().platformMask = Solid;
		Box(Make("head", go, 0f, 0.19f), 0.4f, 0.1f, true, Head, D("CgQPFioKBxUEAQ==")).offset = new Vector2(0f, 0.128f);
		EnemyController enemy = go.AddComponent<EnemyController>();
		enemy.typeEnemy = type;
		enemy.enemyCanDoiHuong = type == TypeEnemy.Enemy1 || type == TypeEnemy.Enemy2;
		enemy.groundMask = Solid;
		enemy.groundMaskBrick = 1 << Brick;
		enemy.posEnemy3FlyMax = 4;
		enemy.posEnemy4Min = enemy.posEnemyShootMin = y - 0.5f;
		enemy.posEnemy4Max = enemy.posEnemyShootMax = y + 0.5f;
	}

	static void Pipe(GameObject level, TypeMatCong type, float x, float y, int n)
	{
		GameObject go = Make("pipe" + type, level, x, y);
		Box(go, 0.4f, 0.4f, true, 0);
		MatCongController pipe = go.AddComponent<MatCongController>();
		pipe.typeMatCong = type;
		pipe.numLevelNext = (n + 1) % 11 + 1;
	}
}
