/*
 * Plays a level in Main and checks the HUD labels, the countdown, running and jumping, the pause
 * popup, and a level's pipe and flag endings. Most tests enter through Play.ToMain, which resets
 * GameContex and runs Home, Ready and the level's first frame. Others set GameContex first and
 * click through by hand, so the level is built from those values. Frames run only inside Play.Do
 * waits or Peak, so positions and timers change nowhere else.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static MainScene Main { get { return MainScene.Instance; } }

	[Fact]
	public void LevelStartsWithItsHudAndTheTimerFallsOnlyWhileRunning()
	{
		Play.Start();
		GameContex.curLevel = 3;
		GameContex.numScore = 40;
		GameContex.numCoin = 12;
		Play.Do("wait 0.05", "click HomeButton.ButtonPlay", "wait 0.05", "click ReadyScene.ButtonPlay", "wait 0.05");
		Assert.Equal(Play.D("UlFeQg==") + "40", Main.textScore.text);
		Assert.Equal(Play.D("GkE=") + "12", Main.textCoin.text);
		Assert.Equal(Play.D("U0w=") + "3", Main.TextMap.text);
		// The fields level1 to level11 are read by reflection, and only level3, the current level,
		// may be active. A missing field makes GetField return null and the test throw.
		for (int n = 1; n <= 11; n++)
			Assert.Equal(n == 3, ((GameObject)typeof(MainScene).GetField("level" + n).GetValue(Main)).activeSelf);

		// One second of play takes one off the timer, shown as the text 199.
		Play.Do("wait 1");
		Assert.Equal("199", Main.textTime.text);
		// Pause sets timeScale to 0, so two seconds pass with the timer still at 199. After
		// Resume, one more second gives 198.
		Play.Do("click MainButton.ButtonPause", "wait 2");
		Assert.Equal(199, Main.numTime);
		Play.Do("click PopupPause.ButtonResume", "wait 1");
		Assert.Equal(198, Main.numTime);

		// At 10 the timer text turns red; only the red channel is compared.
		Main.numTime = 10;
		Play.Do("wait 1");
		Assert.Equal(Color.red.r, Main.textTime.color.r);
		// Running out of time with lives left costs one life, 6 to 5, and returns to Ready.
		Main.numTime = 1;
		Play.Do("wait 1");
		Assert.Equal(5, GameContex.numLifes);
		Assert.Equal("Ready", Play.Scene);
	}

	[Fact]
	public void TimeRunningOutWithNoLivesLeftStartsANewGame()
	{
		// With no lives left, the same time-out starts a new game: 6 lives, level 1 and score 0.
		Play.ToMain();
		GameContex.numLifes = 0;
		GameContex.curLevel = 4;
		GameContex.numScore = 900;
		Main.numTime = 1;
		Play.Do("wait 1");
		Assert.Equal("Ready", Play.Scene);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(0, GameContex.numScore);
	}

	[Fact]
	public void HeroRunsBothWaysAndTheCameraFollowsForwardOnly()
	{
		Play.ToMain();
		Transform hero = Play.Hero.transform, camera = Main.cameraObj;
		// While the hero runs right, the camera's x keeps up with it to two decimals.
		Play.Do("press Right", "wait 2", "release Right");
		Assert.True(hero.position.x > 2f);
		Assert.Equal(hero.position.x, camera.localPosition.x, 2);
		float cameraX = camera.localPosition.x, x = hero.position.x;
		// Running left moves the hero but leaves the camera where it was.
		Play.Do("press LeftArrow", "wait 2", "release LeftArrow");
		Assert.True(hero.position.x < x - 1f);
		Assert.Equal(cameraX, camera.localPosition.x);
		// Held left long enough, the hero stops 3.1 units left of the camera: with the camera at
		// 10, it stops at 6.9.
		Play.Do("press Left", "wait 4", "release Left");
		Assert.Equal(cameraX - 3.2f + 0.1f, hero.position.x, 2);
		x = hero.position.x;
		Play.Do("press RightArrow", "wait 1", "release RightArrow");
		Assert.True(hero.position.x > x + 1f);
	}

	/// <summary>
	/// Runs frames directly through Engine.Frame, seconds times 60 of them (90 for 1.5), and
	/// returns the highest hero y seen; -9 only seeds the maximum.
	/// </summary>
	static float Peak(float seconds)
	{
		float top = -9f;
		for (int i = 0; i < seconds * 60; i++)
		{
			Engine.Frame();
			top = System.Math.Max(top, Play.Hero.transform.position.y);
		}
		return top;
	}

	[Fact]
	public void JumpAndUpJumpAndATapOrHoldGivesTheBigJump()
	{
		Play.ToMain();
		// A short tap must clear 0.5. Holding UpArrow instead must reach the same height to one
		// decimal.
		Play.Do("press Jump", "wait 0.02", "release Jump");
		float jump = Peak(1.5f);
		Assert.True(jump > 0.5f);
		Play.Do("press UpArrow");
		float up = Peak(1.5f);
		Play.Do("release UpArrow");
		Assert.Equal(jump, up, 1);
		// A second tap 0.2 s after the first, or holding Jump, must beat the single tap by more
		// than 0.3.
		Play.Do("press Jump", "wait 0.02", "release Jump", "wait 0.2", "press Jump", "wait 0.02", "release Jump");
		Assert.True(Peak(1.5f) > jump + 0.3f);
		Play.Do("press Jump");
		float held = Peak(1.5f);
		Play.Do("release Jump");
		Assert.True(held > jump + 0.3f);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
	{
		Play.ToMain();
		// Pause hides the move buttons and freezes time. Resume undoes both, and Escape pauses
		// again.
		Play.Do("click MainButton.ButtonPause");
		Assert.True(Main.popupPause.activeSelf);
		Assert.False(Main.moveButton_Parent.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click PopupPause.ButtonResume");
		Assert.False(Main.popupPause.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Play.Do("press Escape", "wait 0.05", "release Escape");
		Assert.True(Main.popupPause.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		// Restart clears what this run gained (coins, score and the super form), reloads Main and
		// puts timeScale back to 1.
		Main.ChangeCoin(5);
		Main.ChangeScore(500);
		GameContex.isSupperMario = true;
		Play.Do("click PopupPause.ButtonRestart", "wait 0.05");
		Assert.Equal("Main", Play.Scene);
		Assert.Equal(0, GameContex.numCoin);
		Assert.Equal(0, GameContex.numScore);
		Assert.False(GameContex.isSupperMario);
		Assert.Equal(1f, Time.timeScale);

		// New Game resets level, lives and score whatever they were, and shows level1.
		GameContex.curLevel = 5;
		GameContex.numLifes = 2;
		Main.ChangeScore(700);
		Play.Do("click MainButton.ButtonPause", "click PopupPause.ButtonNewGame", "wait 0.05");
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(0, GameContex.numScore);
		Assert.True(Main.level1.activeSelf);

		// Btn_Reset reloads Main. Home in the pause popup lands on Ready.
		Play.Do("click MainButton.Btn_Reset", "wait 0.05");
		Assert.Equal("Main", Play.Scene);
		Play.Do("click MainButton.ButtonPause", "click PopupPause.ButtonHome", "wait 0.05");
		Assert.Equal("Ready", Play.Scene);
	}

	[Fact]
	public void PipesTakeTheHeroInAndSetTheNextLevel()
	{
		Play.ToMain();
		// A short walk brings the hero up to the pipe, and a further tap of Right takes it in.
		// nextLevel becomes 3, clicks are blocked, the hero moves on by more than 0.9, and the win
		// popup shows a second later.
		Play.Put(29.5f, -1.3f);
		Play.Do("press Right", "wait 0.5", "release Right");
		float x = Play.Hero.transform.position.x;
		Play.Do("press Right", "release Right", "wait 1");
		Assert.Equal(3, GameContex.nextLevel);
		Assert.True(Main.isStopClick);
		Assert.True(Play.Hero.transform.position.x > x + 0.9f);
		Play.Do("wait 1");
		Assert.True(Main.popupWin.activeSelf);

		Play.ToMain();
		// The second pipe is entered from on top by a tap of Down, which sinks the hero by more
		// than 0.5.
		Play.Put(34f, -0.3f);
		float y = Play.Hero.transform.position.y;
		Play.Do("press Down", "release Down", "wait 0.5");
		Assert.Equal(3, GameContex.nextLevel);
		Assert.True(Play.Hero.transform.position.y < y - 0.5f);
	}

	[Fact]
	public void FlagLowersThePoleAndTheWinPopupLeadsOn()
	{
		Play.ToMain();
		// The pole is found by a decoded name with 1 appended.
		Transform pole = Play.Find(Play.D("LgAtHTkKHxUF") + "1").transform;
		Play.Put(39.5f, -1.3f);
		// Reaching the flag lowers the pole within a second, but the win popup waits about another
		// 1.5 s.
		Play.Do("press Right", "wait 0.5", "release Right", "wait 0.5");
		Assert.True(pole.localPosition.y < 0.9f);
		Assert.False(Main.popupWin.activeSelf);
		Play.Do("wait 1.5");
		Assert.True(Main.popupWin.activeSelf);
		// Once the level is won, the pause button opens nothing, and the pole ends at -1 or lower.
		Play.Do("wait 2", "click MainButton.ButtonPause");
		Assert.True(pole.localPosition.y <= -1f);
		Assert.False(Main.popupPause.activeSelf);
		Assert.Equal(2, GameContex.nextLevel);
		// Clicking StartEffectWin and waiting 5.1 s leaves 11 effectWinObj objects under Main's
		// transform.
		Play.Do("click MainScene.StartEffectWin", "wait 5.1");
		Assert.Equal(11, Engine.objects.FindAll(go => go.name == "effectWinObj" && go.transform.parent == Main.transform).Count);

		// Next moves to level 2 and shows level2; Restart then keeps level 2.
		Play.Do("click PopupWin.ButtonNext", "wait 0.05");
		Assert.Equal(2, GameContex.curLevel);
		Assert.True(Main.level2.activeSelf);
		Play.Do("click PopupWin.ButtonRestart", "wait 0.05");
		Assert.Equal(2, GameContex.curLevel);

		// At level 11 the win popup hides Next and shows lLevelMax. Home from it clears the
		// shooting form.
		GameContex.curLevel = 11;
		Play.Do("click MainButton.Btn_Reset", "wait 0.05");
		Main.popupWin.SetActive(true);
		Play.Do("wait 0.05");
		PopupWin win = Main.popupWin.GetComponent<PopupWin>();
		Assert.False(win.btn_Next.activeSelf);
		Assert.True(win.lLevelMax.activeSelf);
		GameContex.isShooting = true;
		Play.Do("click PopupWin.ButtonHome", "wait 0.05");
		Assert.Equal("Ready", Play.Scene);
		Assert.False(GameContex.isShooting);
	}
}
