// The main scene, built in code: the objects that Unity's scene file would hold, with their fields
// wired as the scene wires them. Art and sound are blank placeholders named for what they show.
using System;
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole object graph. Each component gets a new GameObject named for it, and each wire
/// callback sets the component's fields while the objects are made. The creation order is the order
/// of Engine.Objects, which later sets the order of Awake and which object wins in Find.
/// </summary>
public static class MainScene
{
	// The counter's digit images and units, as VoltageText indexes them.
	static readonly string[] NumberNames = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "V", "万", "億", "兆", "京", "垓" };

	// Unloads what was there and builds the scene; Engine.Load then wakes it.
	public static void Build()
	{
		// Every new GameObject registers itself with Engine. Without this reset, Find, print and
		// frames would also see the previous scene's objects.
		Engine.Reset();
		// No Awake runs during building, because Engine.Awaken does nothing until Engine.Load. All
		// wiring below is therefore done before any script wakes.
		var gameManager = Add<GameManager>("GameManager");
		var gameState = Add<GameState>("GameState");
		var dataManager = Add<DataManager>("DataManager");
		var heroState = Add<HeroState>("HeroState");
		// Each ID equals the object's index; SupportState3, for example, gets ID 3.
		var supportStates = Many<SupportState>("SupportState", 9, (state, i) => state.ID = i);
		// Four areas with Pos 0 to 3. Each area gets its own Light, Spark, SparkMin, voltage text
		// and gauge objects, named with its index, such as SupportArea2Gage.
		var supportAreas = Many<SupportArea>("SupportArea", 4, (area, i) => {
			area.Pos = i;
			area.animator = area.gameObject.AddComponent<Animator>();
			area.LightAnimator = Add<Animator>("SupportArea" + i + "Light");
			area.SparkAnimator = Add<Animator>("SupportArea" + i + "Spark");
			area.Spark_minAnimator = Add<Animator>("SupportArea" + i + "SparkMin");
			area.voltageText = NewVoltageText("SupportArea" + i + "VoltageText");
			area.Gage = Add<Image>("SupportArea" + i + "Gage");
		});
		// The aura Image starts disabled, and Turbo, Boost and both Blaze objects start inactive.
		// The hero's voltage display is a radial made of five VoltageTexts.
		var hero = Add<Hero>("Hero", h => {
			h.animator = h.gameObject.AddComponent<Animator>();
			h.Aura = Add<Image>("Aura", aura => aura.enabled = false);
			h.State = heroState;
			h.Turbo = New("Turbo", false);
			h.Boost = New("Boost", false);
			h.TurboBlaze = New("TurboBlaze", false);
			h.BoostBlaze = New("BoostBlaze", false);
			h.voltageText = Add<VoltageTextRadial>("HeroVoltageText", radial =>
				radial.voltageTexts = Enumerable.Range(0, 5).Select(i => NewVoltageText("HeroVoltageText" + i)).ToArray());
		});
		// Made inactive and kept as a GameObject. MainMenu and ChkAppListViewScript below both get
		// this same object.
		var adcropsBtn = Add<Button>("AdcropsBtn", active: false).gameObject;
		// Starts inactive. Its GameObject is handed to EndingManager as Evil_UFO.
		var evilUFO = Add<Evil_UFO>("Evil_UFO", ufo => ufo.animator = ufo.gameObject.AddComponent<Animator>(), active: false);

		// The chained assignments give GameManager and DataManager the same HeroManager and
		// SupportManager instances.
		gameManager.dataManager = dataManager;
		dataManager.gameState = gameState;
		dataManager.heroManager = gameManager.heroManager = Add<HeroManager>("HeroManager", m => { m.hero = hero; m.state = heroState; });
		dataManager.supportManager = gameManager.supportManager = Add<SupportManager>("SupportManager", m => {
			m.SupportStates = supportStates;
			m.SupportAreas = supportAreas;
		});
		gameManager.electricManager = Add<ElectricManager>("ElectricManager", m => {
			// Fifteen RollNumber digits, RollNumber0 to RollNumber14, each with its own Numbers
			// object.
			m.rollNumberManager = Add<RollNumberManager>("RollNumberManager", r =>
				r.rollNumbers = Many<RollNumber>("RollNumber", 15, (digit, i) => digit.NumbersParent = New("RollNumber" + i + "Numbers")));
			// Nine energy areas, ids 0 to 8, each with its own particle system and light image.
			m.AreaEnergys = Many<AreaEnergy>("AreaEnergy", 9, (area, i) => {
				area.id = i;
				area.particle = Add<ParticleSystem>("AreaEnergy" + i + "Particle");
				area.LightBG = Add<Image>("AreaEnergy" + i + "Light");
			});
			m.Congratulations = New("Congratulations", false);
		});
		gameManager.menuManager = NewMenuManager(adcropsBtn);
		gameManager.cameraManager = Add<CameraManager>("CameraManager", m => m.MainCamera = Add<Camera>("MainCamera"));
		gameManager.infoManager = Add<InfoManager>("InfoManager", m => {
			m.text = Add<Text>("InfoText");
			// The cast holds because every GameObject built here gets a RectTransform as its
			// transform.
			m.TextrRectTransform = (RectTransform)m.text.transform;
		});
		gameManager.soundManager = Add<SoundManager>("SoundManager", m => {
			// Makes one clip per SoundManager.SoundID name. Enum.GetNames orders the names by
			// value, so for an enum numbered from 0 the clip named for an ID sits at that ID's
			// index.
			m.SEs = Enum.GetNames(typeof(SoundManager.SoundID)).Select(name => new AudioClip { name = name }).ToArray();
			m.audioSE = Add<AudioSource>("AudioSE");
			m.audioSEMin = Add<AudioSource>("AudioSEMin");
			m.audioBGM = Add<AudioSource>("AudioBGM");
			m.audioPowerUp = Add<AudioSource>("AudioPowerUp");
		});
		gameManager.popupManager = Add<PopUpManager>("PopUpManager", m => {
			m.PopUp = New("PopUp", false);
			m.Message = Add<Text>("PopUpMessage");
			m.particle = Add<ParticleSystem>("PopUpParticle");
			m.AreaImage = Add<Image>("PopUpAreaImage");
			// One placeholder sprite for each DefineAchievement.AchievementText entry, in the same
			// order.
			m.AreaSprite = Sprites(DefineAchievement.AchievementText);
		});
		gameManager.feverManager = Add<FeverManager>("FeverManager", m => {
			m.FeverImage = New("FeverImage", false);
			// The Animator goes on FeverImage itself, not on FeverManager's object.
			m.FeverAnm = m.FeverImage.AddComponent<Animator>();
		});
		// IsAwakeInit is set before Load, so it already holds true when AdMobManager's Awake runs.
		gameManager.adMobManager = Add<AdMobManager>("AdMobManager", m => m.IsAwakeInit = true);
		gameManager.nendManager = Add<NendManager>("NendManager", m => {
			m.IsAwakeInit = true;
			m.iconV = Add<NendAdIcon>("NendIconV");
			m.iconH = Add<NendAdIcon>("NendIconH");
		});
		gameManager.messageManager = Add<MessageManager>("MessageManager");
		gameManager.snsManager = Add<SNSManager>("SNSManager");
		gameManager.endingManager = Add<EndingManager>("EndingManager", m => {
			m.Evil_UFO = evilUFO.gameObject;
			m.Ending_Pop_UFO = New("Ending_Pop_UFO", false);
			m.Ending_Pop_Support = New("Ending_Pop_Support", false);
			m.SkyCanvas = New("SkyCanvas");
			m.HinderPanel = New("HinderPanel", false);
			// Two inactive objects, each carrying a ParticleSystem. AddComponent also gives each
			// one a Renderer, and only the GameObjects are stored.
			m.SupportImage = new[] { "EndingSprinter", "EndingMonster" }.Select(name => Add<ParticleSystem>(name, active: false).gameObject).ToArray();
		});
		gameManager.gaManager = Add<GAManager>("GAManager", m => m.ga = Add<GoogleAnalyticsV3>("GoogleAnalytics"));

		Add<UFO>("UFO", ufo => {
			ufo.animator = ufo.gameObject.AddComponent<Animator>();
			ufo.voltageText = NewVoltageText("UFOVoltageText");
		});
		// PowerUp gets a child named Button with an Image and a Button. Because the child is
		// parented under PowerUp, its activeInHierarchy follows PowerUp's.
		var powerUp = New("PowerUp");
		var ball = New("Button");
		ball.transform.SetParent(powerUp.transform);
		ball.AddComponent<Image>();
		ball.AddComponent<Button>();
		powerUp.AddComponent<PowerUp>().animator = powerUp.AddComponent<Animator>();
		// Makes two sliders, on objects named BGM and SE, and each slider's VolumeType matches its
		// object's name.
		foreach (var type in new[] { "BGM", "SE" }) {
			Add<VolumeSlider>(type, slider => {
				slider.VolumeType = type;
				slider.slider = slider.gameObject.AddComponent<Slider>();
			});
		}
		Add<SNSBtns>("SNSBtns", buttons => {
			buttons.SNSBtn = Add<Button>("SNSBtn");
			buttons.LineBtn = Add<Button>("LineBtn");
			buttons.TwitterBtn = Add<Button>("TwitterBtn");
		});
		Add<AdcropsManager>("AdcropsManager");
		Add<ChkAppListViewScript>("ChkAppListViewScript", script => script.AdcropsBtn = adcropsBtn);
		Add<DebugBtn>("DebugBtn", button => button.BtnText = button.gameObject.AddComponent<Text>());
	}

	// The menu: stage 1 [MainMenu, SupportSetMenu]; stage 2, the pages that MainMenu's buttons 0-4 select;
	// stage 3, the detail pages.
	static MenuManager NewMenuManager(GameObject adcropsBtn)
	{
		// Stage 1 holds the main menu and the support-set menu. The support-set menu gets nine
		// SupportBtns, each with its own inactive Busy image.
		AbstractMenu[] stage1 = {
			Add<MainMenu>("MainMenu", menu => menu.AdcropsBtn = adcropsBtn),
			Add<SupportSetMenu>("SupportSetMenu", menu =>
				menu.SupportBtns = Many<SupportBtn>("SupportBtn", 9, (button, i) => button.BusyImage = Add<Image>("SupportBtn" + i + "Busy", active: false))),
		};
		// Declared outside the array so that the loop after it can reach the AchievementMenu built
		// inside the initializer.
		AchievementMenu achievementMenu = null;
		AbstractMenu[] stage2 = {
			Add<BicycleMenu>("BicycleMenu", menu => {
				menu.BicycleImage = Add<Image>("BicycleImage");
				menu.NameText = Add<Text>("BicycleName");
				menu.VoltageText = Add<Text>("BicycleVoltage");
				menu.EXPText = Add<Text>("BicycleEXP");
				menu.LevelText = Add<Text>("BicycleLevel");
				menu.InfoText = Add<Text>("BicycleInfo");
				menu.LevelUpButton = Add<Button>("BicycleLevelUpButton");
				menu.scrool = Add<ScrollRect>("BicycleScroll");
			}),
			Add<SupportMenu>("SupportMenu", menu => menu.SupportIcons = Many<Button>("SupportIcon", 9).Select(icon => icon.gameObject).ToArray()),
			achievementMenu = Add<AchievementMenu>("AchievementMenu", menu => {
				menu.PercentText = Add<Text>("AchievementPercent");
				menu.AchievementBtn = Many<Button>("AchievementIcon", 9, (button, i) => {
					// The AchievementIcon and its Thumbnail image sit on the button's own object,
					// with IDs 0 to 8.
					var icon = button.gameObject.AddComponent<AchievementIcon>();
					icon.ID = i;
					icon.Thumbnail = button.gameObject.AddComponent<Image>();
				});
			}),
			Add<DataMenu>("DataMenu", menu => {
				// Eighteen data lines, each with a title Text and a data Text.
				menu.DataLines = Many<DataLine>("DataLine", 18, (line, i) => {
					line.TitleText = Add<Text>("DataLine" + i + "Title");
					line.DataText = Add<Text>("DataLine" + i + "Data");
				});
				menu.scrool = Add<ScrollRect>("DataScroll");
			}),
			Add<RuleMenu>("RuleMenu", menu => menu.scrool = Add<ScrollRect>("RuleScroll")),
		};
		// Each AchievementIcon on the nine buttons gets the achievement menu as its parent.
		foreach (var button in achievementMenu.AchievementBtn) {
			button.GetComponent<AchievementIcon>().parent = achievementMenu;
		}
		AbstractMenu[] stage3 = {
			Add<SupportDetailMenu>("SupportDetailMenu", menu => {
				menu.SupportImages = Sprites(DefineSupport.SupportName);
				menu.SupportImage = Add<Image>("SupportDetailImage");
				menu.NameText = Add<Text>("SupportDetailName");
				menu.VoltageText = Add<Text>("SupportDetailVoltage");
				menu.LifeText = Add<Text>("SupportDetailLife");
				menu.EXPText = Add<Text>("SupportDetailEXP");
				menu.LevelText = Add<Text>("SupportDetailLevel");
				menu.InfoText = Add<Text>("SupportDetailInfo");
				menu.LevelUpButton = Add<Button>("SupportDetailLevelUpButton");
				menu.scrool = Add<ScrollRect>("SupportDetailScroll");
			}),
			Add<AchievementDetailMenu>("AchievementDetailMenu", menu => {
				// Nine placeholder image objects, kept as GameObjects.
				menu.AchievementImages = Many<Image>("AchievementImage", 9).Select(image => image.gameObject).ToArray();
				menu.InfoText = Add<Text>("AchievementDetailInfo");
				menu.scrool = Add<ScrollRect>("AchievementDetailScroll");
			}),
		};
		return Add<MenuManager>("MenuManager", m => {
			m.menuListStage1 = stage1;
			m.menuListStage2 = stage2;
			m.menuListStage3 = stage3;
			// Menu and Pages are bare objects whose transforms are RectTransforms.
			m.menuRectTransform = (RectTransform)New("Menu").transform;
			m.menuRectTransform.pivot = new Vector2(-2f, 0f); // closed, where scrollClose leaves it
			m.pageRectTransform = (RectTransform)New("Pages").transform;
			m.SoundMenu = New("SoundMenu", false);
			m.menuCanvas = New("MenuCanvas");
		});
	}

	/// <summary>
	/// Each VoltageText brings a Text and an Animator on its own object. It also gets fresh sprites
	/// for the 16 NumberNames, six digit Images named with the text's name plus Number and an
	/// index, and a Numbers holder whose RectTransform is kept.
	/// </summary>
	static VoltageText NewVoltageText(string name) => Add<VoltageText>(name, voltageText => {
		voltageText.text = voltageText.gameObject.AddComponent<Text>();
		voltageText.animator = voltageText.gameObject.AddComponent<Animator>();
		voltageText.NumberImage = Sprites(NumberNames);
		voltageText.Numbers = Many<Image>(name + "Number", 6);
		voltageText.NumbersParent = New(name + "Numbers");
		voltageText.NumbersTransform = (RectTransform)voltageText.NumbersParent.transform;
	});

	/// <summary>
	/// Unlike GameObject.Find, this also matches inactive objects. When names repeat, the object
	/// made first wins.
	/// </summary>
	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(gameObject => gameObject.name == name);

	/// <summary>
	/// SetActive calls Engine.Awaken, which does nothing before Load, so a new object's scripts
	/// don't wake yet.
	/// </summary>
	static GameObject New(string name, bool active = true)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// wire runs right after AddComponent and before the caller gets the component. Objects made
	/// inside wire therefore come after their owner: the Hero object, for example, is made before
	/// Aura and Turbo.
	/// </summary>
	static T Add<T>(string name, Action<T> wire = null, bool active = true) where T : Component, new()
	{
		var component = New(name, active).AddComponent<T>();
		wire?.Invoke(component);
		return component;
	}

	/// <summary>
	/// Names get the index appended: Many&lt;SupportState&gt;("SupportState", 9) makes
	/// SupportState0 to SupportState8. wire also receives that index.
	/// </summary>
	static T[] Many<T>(string name, int count, Action<T, int> wire = null) where T : Component, new() =>
		Enumerable.Range(0, count).Select(i => Add<T>(name + i, component => wire?.Invoke(component, i))).ToArray();

	/// <summary>
	/// Each placeholder sprite carries only a name.
	/// </summary>
	static Sprite[] Sprites(string[] names) => names.Select(name => new Sprite { name = name }).ToArray();
}
