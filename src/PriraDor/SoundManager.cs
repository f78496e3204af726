/*
 * Central audio player reached through a lazily created singleton. Each effect method reads the
 * same PlayerPrefs sound key and plays its AudioSource only when that key is not 1, otherwise it
 * stops it. Background music is governed by both the sound key and the music key, and
 * isSoundHomeBG keeps it from being restarted while already playing.
 */
using UnityEngine;

namespace PriraDor
{
	public class SoundManager : MonoBehaviour {

		/// <summary>
		/// Public AudioSource slots that the static methods below play or stop; each effect method
		/// uses exactly one of them.
		/// </summary>
		public AudioSource 
			soundBG, 
			soundClickButton, 
			sound1Up,
			soundPlayerShoot,
			soundEnemyShoot,
			soundToSupper,
			soundJump,
			soundBigJump, 
			enemyDie,
			enemyFly_Die,
			brickBreak,
			coin,
			bullet_Trigger_Brick,
			not_Trigger_Brick,
			player_Die,
			gameOver,
			itemShow, 
			keoCo,
			pause, 
			toSmall,
			trigger_item;
		/// <summary>
		/// True after PlayHomeBG starts soundBG and false after it is stopped, so repeated
		/// PlayHomeBG calls do not restart the track from the beginning.
		/// </summary>
		public bool isSoundHomeBG;

		static SoundManager mInstance;

		public static SoundManager Instance
		{

			get 
			{
				// On first use mInstance is passed by reference to UIUtils.LoadPrefab with a
				// decoded prefab name and two true flags; the getter returns whatever the field
				// then holds.
				if (mInstance == null) 
				{
                    UIUtils.LoadPrefab<SoundManager>(ref mInstance, EncryptManager.getInstance().decode("MQ4bHBEiCB4IHwcT"), true, true);
				}
				return mInstance;
			}
		}


		public static void PlayHomeBG()
		{
            // Music plays only when neither key equals 1; for example sound 2 and music 0 plays
            // it, while sound 2 and music 1 stops it.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1 && PlayerPrefs.GetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ==")) != 1)
			{
				if (!Instance.isSoundHomeBG) 
				{
					Instance.soundBG.Play();
					Instance.isSoundHomeBG = true;
				}
			} 
			else 
			{
				// Stopping also clears the flag, so the next PlayHomeBG with both keys other than
				// 1 starts the track again.
				Instance.soundBG.Stop();
				Instance.isSoundHomeBG = false;
			}
		}

		/// <summary>
		/// Stops background music regardless of either preference.
		/// </summary>
		public static void StopHomeBG()
		{
				Instance.soundBG.Stop();
				Instance.isSoundHomeBG = false;
		}

		public static void PlayClickButton()
		{
            // Value 1 means muted, so a key never set, which PlayerPrefs reads as 0, still plays
            // the click.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundClickButton.Play ();
			} else {
				// When muted the source is stopped instead, which also cuts off a click that was
				// still playing.
				Instance.soundClickButton.Stop ();
			}
		}

		public static void Sound1Up()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.sound1Up.Play ();
			} else {
				Instance.sound1Up.Stop ();
			}
		}

		public static void PlayerShoot()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundPlayerShoot.Play ();
			} else {
				Instance.soundPlayerShoot.Stop ();
			}
		}

		public static void EnemyShoot()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundEnemyShoot.Play ();
			} else {
				Instance.soundEnemyShoot.Stop ();
			}
		}

		public static void ToSupper()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundToSupper.Play ();
			} else {
				Instance.soundToSupper.Stop ();
			}
		}

		/// <summary>
		/// Jump and BigJump use separate AudioSources, so one does not cut the other off.
		/// </summary>
		public static void Jump()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundJump.Play ();
			} else {
				Instance.soundJump.Stop ();
			}
		}

		public static void BigJump()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.soundBigJump.Play ();
			} else {
				Instance.soundBigJump.Stop ();
			}
		}

		public static void EnemyDie()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.enemyDie.Play ();
			} else {
				Instance.enemyDie.Stop ();
			}
		}

		public static void EnemyFly_Die()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.enemyFly_Die.Play ();
			} else {
				Instance.enemyFly_Die.Stop ();
			}
		}

		public static void Brick_Break()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.brickBreak.Play ();
			} else {
				Instance.brickBreak.Stop ();
			}
		}

		public static void Coin()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.coin.Play ();
			} else {
				Instance.coin.Stop ();
			}
		}

		public static void Bullet_Trigger_Brick()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.bullet_Trigger_Brick.Play ();
			} else {
				Instance.bullet_Trigger_Brick.Stop ();
			}
		}

		public static void Not_Trigger_Brick()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.not_Trigger_Brick.Play ();
			} else {
				Instance.not_Trigger_Brick.Stop ();
			}
		}

		public static void PlayerDie()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.player_Die.Play ();
			} else {
				Instance.player_Die.Stop ();
			}
		}

		public static void GameOver()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.gameOver.Play ();
			} else {
				Instance.gameOver.Stop ();
			}
		}

		public static void ItemShow()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.itemShow.Play ();
			} else {
				Instance.itemShow.Stop ();
			}
		}

		/// <summary>
		/// PopupWin calls this from its Start, so the win cue follows the same mute rule as the
		/// other effects.
		/// </summary>
		public static void KeoCo()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.keoCo.Play ();
			} else {
				Instance.keoCo.Stop ();
			}
		}

		public static void Pause()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.pause.Play ();
			} else {
				Instance.pause.Stop ();
			}
		}

		public static void ToSmall()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.toSmall.Play ();
			} else {
				Instance.toSmall.Stop ();
			}
		}

		/// <summary>
		/// As with the other effect methods, a repeated call while trigger_item is playing restarts
		/// it, since AudioSource.Play restarts a playing clip.
		/// </summary>
		public static void Trigger_Item()
		{
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) != 1)
			{
				Instance.trigger_item.Play ();
			} else {
				Instance.trigger_item.Stop ();
			}
		}



	}

}
