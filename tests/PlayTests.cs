/*
 * Plays the first level's content: coin, plain and power-up blocks, the mushroom, flower and star,
 * the hero's shots, each enemy type, death by enemy or fall, and the shield. Each case starts from
 * Play.ToMain and sets the hero down with Play.Put. Put waits 0.1 s, so any touch at that spot
 * happens before the asserts. Level objects are looked up by name: blocks as brick plus their x,
 * enemies by their TypeEnemy name.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	static MainScene Main { get { return MainScene.Instance; } }

	/// <summary>
	/// A short tap of Jump under the block, then a second for the hit to play out and the hero to
	/// land.
	/// </summary>
	static void HitBlockAbove()
	{
		Play.Do("press Jump", "wait 0.05", "release Jump", "wait 1");
	}

	/// <summary>
	/// The float is written into the name, so 0f gives brick0 and 8f gives brick8. A missing object
	/// makes the GetComponent call throw.
	/// </summary>
	static Brick_Item_Controller Block(float x) { return Play.Find("brick" + x).GetComponent<Brick_Item_Controller>(); }

	/// <summary>
	/// A destroyed enemy makes Find return null and this call throw.
	/// </summary>
	static EnemyController Foe(TypeEnemy type) { return Play.Find(type.ToString()).GetComponent<EnemyController>(); }

	/// <summary>Brings the camera to the enemies so that they start, then drops the hero on one from above.</summary>
	static void Stomp(EnemyController enemy)
	{
		// The second Put drops the hero 0.6 above wherever the enemy has walked to by then.
		Play.Put(9f, -1.3f);
		Play.Put(enemy.transform.position.x, enemy.transform.position.y + 0.6f);
	}

	[Fact]
	public void BlockGivesCoinsUntilSpentAndThirtyCoinsGiveALife()
	{
		Play.ToMain();
		// x 0 is under the coin block: one hit gives one coin, and the label follows.
		Play.Put(0f, -1.3f);
		Play.Do("press Jump", "wait 0.05", "release Jump", "wait 0.3");
		Assert.Equal(1, GameContex.numCoin);
		Assert.Equal(Play.D("GkFe") + "1", Main.textCoin.text);
		// Active coin items must outnumber active text meshes by exactly one.
		Assert.Equal(1, Play.Count<Item_Coin_Controller>() - Play.Count<tk2dTextMesh>());
		Play.Do("wait 1");

		// From 28, the next hit gives 29 and no life. The one after reaches 30, which adds a life
		// (6 to 7) and sets coins back to 0. The block is then spent, and a further hit gives
		// nothing.
		GameContex.numCoin = 28;
		HitBlockAbove();
		Assert.Equal(6, GameContex.numLifes);
		HitBlockAbove();
		Assert.Equal(7, GameContex.numLifes);
		Assert.Equal(0, GameContex.numCoin);
		Assert.Equal(Play.D("GkFe") + "0", Main.textCoin.text);
		Assert.True(Block(0f).het_item);
		HitBlockAbove();
		Assert.Equal(0, GameContex.numCoin);
	}

	[Fact]
	public void CoinsPastThirtyWithoutLandingOnItGiveNoLife()
	{
		Play.ToMain();
		// The count goes 0 to 29 to 31 without ever equalling 30, so no life is given and the
		// count keeps going.
		Main.ChangeCoin(29);
		Main.ChangeCoin(2);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(31, GameContex.numCoin);
		Assert.Equal(Play.D("GkE=") + "31", Main.textCoin.text);
	}

	[Fact]
	public void PlainBlockBreaksOnlyUnderTheSuperHeroAndKillsWhatStandsOnIt()
	{
		Play.ToMain();
		EnemyController enemy = Foe(TypeEnemy.Enemy1);
		// The enemy is placed on top of brick8, and the wait lets the block record it in
		// enemyOnBrick.
		Play.Put(8f, -1.3f);
		Play.Place(enemy.gameObject, 8f, 0.33f);
		Play.Do("wait 0.1");
		Assert.Same(enemy.gameObject, Block(8f).enemyOnBrick);
		// The small hero's hit kills that enemy for 100 but leaves the brick. In the super form
		// the same hit destroys the brick, so Find gives null.
		HitBlockAbove();
		Assert.True(enemy.enemyDie);
		Assert.Equal(100, GameContex.numScore);
		Assert.NotNull(Play.Find("brick8"));

		GameContex.isSupperMario = true;
		HitBlockAbove();
		Assert.Null(Play.Find("brick8"));
	}

	[Fact]
	public void MushroomRisesWalksTurnsOnAHitBlockAndMakesTheHeroSuper()
	{
		Play.ToMain();
		// After 6 s the mushroom from brick2 has risen above 0.3; 4 s later it has walked right
		// past 2.2.
		Play.Put(2f, -1.3f);
		HitBlockAbove();
		Assert.True(Block(2f).het_item);
		Item_Nam_Controller mushroom = Object.FindObjectOfType<Item_Nam_Controller>();
		Play.Do("wait 6");
		Assert.True(mushroom.transform.position.y > 0.3f);
		Play.Do("wait 4");
		Assert.True(mushroom.transform.position.x > 2.2f);

		// The hero bumps brick8 while the mushroom is set on top of it, so the block records the
		// mushroom and it turns to walk left.
		Play.Put(8f, -1.3f);
		Play.Do("press Jump", "wait 0.05", "release Jump");
		Play.Place(mushroom.gameObject, 7.97f, 0.31f);
		Play.Do("wait 0.2");
		Assert.Same(mushroom.gameObject, Block(8f).namOnBrick);
		Assert.True(mushroom.normalizedHorizontalSpeed < 0f);

		// Putting the hero on the mushroom takes it: super form, 1000 points, and the destroyed
		// mushroom tests false.
		Play.Put(mushroom.transform.position.x, mushroom.transform.position.y);
		Assert.True(GameContex.isSupperMario);
		Assert.Equal(1000, GameContex.numScore);
		Assert.False(mushroom);
	}

	[Fact]
	public void FlowerMakesTheSmallHeroSuperAndTheSuperHeroShoot()
	{
		// The hero is set where brick4's flower stands. When small, the hero only becomes super;
		// when already super, it gains shooting instead.
		Play.ToMain();
		Play.Put(4f, -1.3f);
		HitBlockAbove();
		Play.Put(4f, 0.38f);
		Assert.True(GameContex.isSupperMario);
		Assert.False(GameContex.isShooting);

		Play.ToMain();
		GameContex.isSupperMario = true;
		Play.Put(4f, -1.3f);
		HitBlockAbove();
		Play.Put(4f, 0.38f);
		Assert.True(GameContex.isShooting);
		Assert.Equal(1000, GameContex.numScore);
	}

	[Fact]
	public void StarGivesTheShieldForFifteenSeconds()
	{
		// The star from brick6 is taken within the 4 s wait. The shield is still on 18.5 s later
		// and off after one more second.
		Play.ToMain();
		Play.Put(6f, -1.3f);
		HitBlockAbove();
		Play.Do("wait 4");
		Assert.True(GameContex.isShield);
		Assert.Equal(1000, GameContex.numScore);
		Play.Do("wait 14.5");
		Assert.True(GameContex.isShield);
		Play.Do("wait 1");
		Assert.False(GameContex.isShield);
	}

	[Fact]
	public void ShootingFiresOnlyInTheShootingFormAndNotTwiceAtOnce()
	{
		Play.ToMain();
		// Shoot does nothing outside the shooting form. Two shots 0.1 s apart give one bullet;
		// another 0.2 s allows a second.
		Play.Do("press Shoot", "release Shoot");
		Assert.Equal(0, Play.Count<BulletPlayer_Controller>());
		GameContex.isShooting = true;
		Play.Do("press Shoot", "release Shoot", "wait 0.1", "press Shoot", "release Shoot");
		Assert.Equal(1, Play.Count<BulletPlayer_Controller>());
		Play.Do("wait 0.2", "press Shoot", "release Shoot");
		Assert.Equal(2, Play.Count<BulletPlayer_Controller>());
	}

	[Fact]
	public void FireballKillsTheEnemyItLandsOn()
	{
		Play.ToMain();
		EnemyController enemy = Foe(TypeEnemy.Enemy1);
		Play.Put(9f, -1.3f);
		// The hero is set 1.2 left of the enemy. Within 0.6 s its shot kills the enemy for 100 and
		// is gone.
		Play.Put(enemy.transform.position.x - 1.2f, -1.3f);
		GameContex.isShooting = true;
		Play.Do("press Shoot", "release Shoot", "wait 0.6");
		Assert.True(enemy.enemyDie);
		Assert.Equal(100, GameContex.numScore);
		Assert.Equal(0, Play.Count<BulletPlayer_Controller>());
	}

	[Fact]
	public void EnemiesStartNearTheCameraAndTurnAtAWall()
	{
		Play.ToMain();
		EnemyController enemy = Foe(TypeEnemy.Enemy1);
		// Until the camera comes near, the enemy stays at 12. With the hero at 7 it walks left,
		// and 2.5 s later it has turned right at a wall.
		Play.Do("wait 1");
		Assert.Equal(12f, enemy.transform.position.x);
		Play.Put(7f, -1.3f);
		Play.Do("wait 1");
		Assert.True(enemy.transform.position.x < 12f);
		Assert.True(enemy.normalizedHorizontalSpeed < 0f);
		Play.Do("wait 2.5");
		Assert.True(enemy.normalizedHorizontalSpeed > 0f);
	}

	[Fact]
	public void StompsKillWithTheirScoreAndTurnEnemy2IntoAShell()
	{
		// These are the stomp scores for TypeEnemy values 0, 1 and 2 in turn; no stomp costs a
		// life.
		int[] scores = { 100, 0, 300 };
		for (int i = 0; i < 3; i++)
		{
			Play.ToMain();
			EnemyController enemy = Foe((TypeEnemy)i);
			Stomp(enemy);
			Assert.True(enemy.enemyDie);
			Assert.Equal(scores[i], GameContex.numScore);
			Assert.Equal(6, GameContex.numLifes);
		}
	}

	[Fact]
	public void KickedShellKillsAnotherEnemy()
	{
		Play.ToMain();
		EnemyController shell = Foe(TypeEnemy.Enemy2), other = Foe(TypeEnemy.Enemy1);
		// enemyDie is true right after the stomp and false 0.4 s later. A second after that, the
		// enemy placed 1.5 ahead is dead.
		Stomp(shell);
		Play.Place(other.gameObject, shell.transform.position.x + 1.5f, -1.34f);
		Assert.True(shell.enemyDie);
		Play.Do("wait 0.4");
		Assert.False(shell.enemyDie);
		Play.Do("wait 1");
		Assert.True(other.enemyDie);
	}

	[Fact]
	public void FlyingEnemyShootsBulletsThatFlyLeft()
	{
		Play.ToMain();
		// The flyer at 13, -0.5 starts once the hero is at 9. By 2.6 s a bullet is out, and it
		// moves more than 0.7 left in half a second.
		Play.Place(Foe(TypeEnemy.Enemy4).gameObject, 13f, -0.5f);
		Play.Put(9f, -1.3f);
		Play.Do("wait 2.6");
		BulletEnemy_Controller bullet = Object.FindObjectOfType<BulletEnemy_Controller>();
		float x = bullet.transform.position.x;
		Play.Do("wait 0.5");
		Assert.True(bullet.transform.position.x < x - 0.7f);

		// That bullet ends at the wall; stomped just before its next shot, the enemy fires no more.
		Play.Do("wait 0.4");
		Stomp(Foe(TypeEnemy.Enemy4));
		Play.Do("wait 1.2");
		Assert.Null(Play.Find("Enemy4"));
		Assert.Equal(0, Play.Count<BulletEnemy_Controller>());
	}

	[Fact]
	public void EnemyShrinksTheSuperHeroAndKillsTheSmallOne()
	{
		Play.ToMain();
		// Touching an enemy as the super shooter drops both forms and turns on shieldObj, which is
		// off again after a second with no life lost. The next touch kills the small hero (6 to 5
		// lives), and Ready follows within 1.6 s.
		GameContex.isSupperMario = GameContex.isShooting = true;
		EnemyController enemy = Foe(TypeEnemy.Enemy1);
		Play.Put(9f, -1.3f);
		Play.Put(enemy.transform.position.x, -1.3f);
		Assert.False(GameContex.isSupperMario || GameContex.isShooting);
		Assert.True(Play.Hero.shieldObj.activeSelf);
		Play.Do("wait 1");
		Assert.False(Play.Hero.shieldObj.activeSelf);
		Assert.Equal(6, GameContex.numLifes);

		Play.Put(enemy.transform.position.x, -1.3f);
		Assert.True(Play.Hero.playerDie);
		Assert.Equal(5, GameContex.numLifes);
		Play.Do("wait 1.6");
		Assert.Equal("Ready", Play.Scene);
	}

	[Fact]
	public void FallingBelowTheScreenCostsALife()
	{
		Play.ToMain();
		// From this spot the hero falls, dies within a second and costs a life, and Ready follows.
		Play.Put(20.5f, -1.3f);
		Play.Do("wait 1");
		Assert.True(Play.Hero.playerDie);
		Assert.Equal(5, GameContex.numLifes);
		Play.Do("wait 1");
		Assert.Equal("Ready", Play.Scene);
	}

	[Fact]
	public void ShieldedHeroKillsWhatItTouches()
	{
		Play.ToMain();
		// With the shield on, touching the enemy kills it and costs the hero nothing.
		GameContex.isShield = true;
		EnemyController enemy = Foe(TypeEnemy.Enemy1);
		Play.Put(9f, -1.3f);
		Play.Put(enemy.transform.position.x, -1.3f);
		Assert.True(enemy.enemyDie);
		Assert.False(Play.Hero.playerDie);
		Assert.Equal(6, GameContex.numLifes);
	}

	[Fact]
	public void HidingEnemyHurtsOnTouchAndDiesToTheShield()
	{
		Play.ToMain();
		GameContex.isShield = true;
		// At 24 the hiding enemy is met at once. Shielded, the hero destroys it for 300;
		// unshielded, the same spot kills the hero.
		Play.Put(24f, -1.4f);
		Assert.Null(Play.Find("EnemyHoa"));
		Assert.Equal(300, GameContex.numScore);
		Play.ToMain();
		Play.Put(24f, -1.4f);
		Assert.True(Play.Hero.playerDie);
		Assert.Equal(5, GameContex.numLifes);
	}

	[Fact]
	public void ShieldTurnsEachFrameTheLeftTypeTheOtherWay()
	{
		Play.ToMain();
		// After a second the default rotation type has turned rotationZ to 8686 and the Left type
		// to -86, both compared to zero decimals.
		Transform shield = Play.Hero.shieldObj.transform;
		shield.gameObject.SetActive(true);
		Play.Do("wait 1");
		Assert.Equal(8686f, shield.rotationZ, 0);
		Play.ToMain();
		Play.Hero.shieldObj.GetComponent<ShieldRotate>().typeRotate = TypeRotate.Left;
		Play.Hero.shieldObj.SetActive(true);
		Play.Do("wait 1");
		Assert.Equal(-86f, Play.Hero.shieldObj.transform.rotationZ, 0);
	}
}
