/*
 * Checks where GUI elements land on an 800 by 480 screen and at 1920 by 1080, first in whole
 * scenes and then on single probe elements that Element builds for one layout script. Also checks
 * that track data, the level load string and the quality setting pass through PlayerPrefs.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LayoutTests
{
	static Rect Inset(string name) { return Game.Tex(name).pixelInset; }

	[Fact]
	public void J28_Screen_layout_places_elements_by_anchor_and_swaps_to_HD_art()
	{
		Game.Start("MainMenu");
		// At 800x480 the start button's 160 by 48 box is centred across (400 - 80 = 320), and its
		// centre sits 80 below the screen middle (240 - 80 = 160). At 1920x1080 the same rule
		// gives 880 and 436.
		Assert.Equal(new Rect(320, 136, 160, 48), Inset("StartButton"));
		Assert.Equal(new Vector2(400, 152), Game.Obj("StartButtonCaption").guiText.pixelOffset);
		Assert.Equal(new Vector2(700, 20), Game.Obj("version").guiText.pixelOffset);
		Assert.Equal("house_ad_ld", Game.Tex("HouseAd").texture.name);
		Assert.Equal(new Rect(-128, 176, 256, 64), Inset("HouseAd"));
		Assert.Equal("Size: 800 x 480", Game.Text("ScreenSize"));
		Assert.Null(Game.Obj("HDBadge"));

		Game.Start("MainMenu_HD", null, 1920, 1080);
		Assert.Equal(new Rect(880, 436, 160, 48), Inset("StartButton"));
		Assert.Equal("house_ad_hd", Game.Tex("HouseAd").texture.name);
		Assert.Equal(new Rect(-256, 412, 512, 128), Inset("HouseAd"));
		Assert.Equal("Size: 1920 x 1080", Game.Text("ScreenSize"));
		Assert.NotNull(Game.Obj("HDBadge"));

		Game.Start("TrackID_1");
		// The steering pads keep a 16 margin from their corners, with SteerRight mirrored as 800 -
		// 16 - 128 = 656. At 1920x1080 both margin and size double.
		Assert.Equal(new Rect(16, 16, 128, 128), Inset("SteerLeft"));
		Assert.Equal(new Rect(656, 16, 128, 128), Inset("SteerRight"));
		Assert.Equal(new Vector2(360, 460), Game.Obj("TimeField").guiText.pixelOffset);
		Assert.Equal(new Rect(250, 70, 300, 160), Inset("pauseMenu.Base"));
		Assert.Equal(new Rect(280, 110, 100, 40), Inset("pauseMenu.ButtonResume"));
		Assert.Equal(new Vector2(330, 130), Game.Obj("pauseMenu.ButtonResumeCaption").guiText.pixelOffset);

		Game.Start("TrackID_1", null, 1920, 1080);
		Assert.Equal(new Rect(32, 32, 256, 256), Inset("SteerLeft"));
		Assert.Equal("hud_font_hd", Game.Obj("TimeField").guiText.font.name);
		Assert.Equal(new Vector2(880, 1040), Game.Obj("TimeField").guiText.pixelOffset);
		Assert.Equal(new Rect(660, 200, 600, 320), Inset("pauseMenu.Base"));

		// With steer type 1 only SteerLeft remains, and size setting 1 makes it 174 square.
		Game.Start("TrackID_1", () => { PlayerPrefs.SetInt("settings_steer_typ", 1); PlayerPrefs.SetInt("settings_steer_size", 1); });
		Assert.Null(Game.Obj("SteerRight"));
		Assert.Equal(new Rect(43, 133, 174, 174), Inset("SteerLeft"));
	}

	/// <summary>An element the way a scene holds it: its texture and the script's values set before Awake.</summary>
	static GUITexture Element<T>(System.Action<T> values, int width = 100, int height = 50) where T : MonoBehaviour
	{
		GameObject go = new GameObject("probe");
		// The object stays inactive while the texture and script are added and set up, because
		// setting active back to true is what queues the wake-up in the engine.
		go.active = false;
		GUITexture t = go.AddComponent<GUITexture>();
		t.texture = new Texture2D(width, height);
		values(go.AddComponent<T>());
		go.active = true;
		// One frame lets the script lay out the texture before its inset is read.
		Engine.Frame();
		return t;
	}

	[Fact]
	public void Fixed_gui_anchors_measure_offsets_from_their_edges()
	{
		Game.Start("MainMenu");
		var expected = new (GuiFixedPos.rootAt, Rect)[] {
			(GuiFixedPos.rootAt.topLeft, new Rect(10, 435, 100, 50)),
			(GuiFixedPos.rootAt.topRight, new Rect(690, 435, 100, 50)),
			(GuiFixedPos.rootAt.bottomLeft, new Rect(10, -5, 100, 50)),
			(GuiFixedPos.rootAt.bottomRight, new Rect(690, -5, 100, 50)),
			(GuiFixedPos.rootAt.center, new Rect(410, 235, 100, 50)),
			(GuiFixedPos.rootAt.topCenter, new Rect(410, 475, 100, 50)),
			(GuiFixedPos.rootAt.bottomCenter, new Rect(410, -5, 100, 50)),
			(GuiFixedPos.rootAt.leftCenter, new Rect(10, 235, 100, 50)),
			(GuiFixedPos.rootAt.rightCenter, new Rect(810, 235, 100, 50)),
			(GuiFixedPos.rootAt.isExitButton, new Rect(700, 430, 100, 50)) };
		// With offsets 60 and 20 and a 100 by 50 texture, each offset reaches the element's
		// centre: topLeft gives x 60 - 50 = 10 and y 480 - 20 - 25 = 435. The exit button ignores
		// the offsets and sits flush in the top right corner, at 800 - 100 and 480 - 50.
		foreach (var (anchor, rect) in expected)
			Assert.Equal(rect, Element<GuiFixedPos>(p => { p.isRootAt = anchor; p.widthOffset = 60; p.hightOffset = 20; }).pixelInset);
	}

	[Fact]
	public void Hud_controls_take_their_size_from_screen_class_and_setting_and_measure_from_their_anchor()
	{
		Game.Start("TrackID_1", () => PlayerPrefs.SetInt("settings_steer_size", 1));
		var expected = new (HudInterfacePos.CalcPosFrom, Rect)[] {
			(HudInterfacePos.CalcPosFrom.TopLeft, new Rect(13, 293, 174, 174)),
			(HudInterfacePos.CalcPosFrom.TopRight, new Rect(613, 293, 174, 174)),
			(HudInterfacePos.CalcPosFrom.TopCenter, new Rect(413, 293, 174, 174)),
			(HudInterfacePos.CalcPosFrom.BottomRight, new Rect(613, 13, 174, 174)) };
		// Size setting 1 picks the 174 tab size and the basicTabMode offsets of 100, and
		// basicMode's width of 1 must leave the result unchanged. TopLeft gives 100 - 87 = 13 and
		// 480 - 100 - 87 = 293.
		foreach (var (anchor, rect) in expected)
			Assert.Equal(rect, Element<HudInterfacePos>(p =>
			{
				p.calcPosFrom = anchor;
				p.powerOfTwoSize = new HudInterfacePos.PotSizes { basic = 128, basicTab = 174 };
				p.position.basicTabMode.width = 100;
				p.position.basicTabMode.heigth = 100;
				p.position.basicMode.width = 1;
			}).pixelInset);
	}

	[Fact]
	public void J29_Track_data_and_the_load_string_hand_over_through_PlayerPrefs()
	{
		Game.Start("MainMenu");
		Assert.Equal(15, LevelProps.Stats.Length);
		Assert.Equal(21, LevelProps.LoadingTips.Length);
		// Every track is numbered from 1 in list order, and its medal times and cone limits rise
		// from gold to bronze. The author time beats gold, and only cycle tracks have rounds.
		for (int i = 0; i < LevelProps.Stats.Length; i++)
		{
			LevelInfo t = LevelProps.Stats[i];
			Assert.Equal(i + 1, t.TrackIdNum);
			Assert.True(t.TimeBasicGold < t.TimeBasicSilver && t.TimeBasicSilver < t.TimeBasicBronze);
			Assert.True(t.AutorTime < t.TimeBasicGold && t.ConesGold < t.ConesSilver && t.ConesSilver < t.ConesBronze);
			Assert.Equal(t.trackTyp == LevelInfo.TrackTyp.Cycle, t.Rounds > 0);
		}
		Assert.Equal(new[] { 2, 3, 2 }, new[] { LevelProps.Stats[4].Rounds, LevelProps.Stats[9].Rounds, LevelProps.Stats[14].Rounds });
		Assert.Equal(LevelInfo.TrackTyp.Jump, LevelProps.Stats[13].trackTyp);
		Assert.Equal(LevelInfo.Difficulty.Undemanding, LevelProps.Stats[0].difficulty);
		Assert.Equal(10, LevelProps.Stats[9].TrackIdNum);

		LevelProps.setLoadString("TrackID_9");
		Assert.Equal("TrackID_9", PlayerPrefs.GetString("lls"));
		Assert.Equal("TrackID_9", LevelProps.getLoadString());

		// Clearing the private field makes QualityState read PlayerPrefs again. The first read, 2,
		// is then kept even after the stored value changes to 3, while the setter writes through
		// to PlayerPrefs.
		typeof(LevelProps).GetField("qualityState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlayerPrefs.SetInt("SettingsQuality", 2);
		Assert.Equal(2, LevelProps.QualityState);
		PlayerPrefs.SetInt("SettingsQuality", 3);
		Assert.Equal(2, LevelProps.QualityState);
		LevelProps.QualityState = 1;
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsQuality"));
		Assert.Equal(1, LevelProps.QualityState);
	}
}
