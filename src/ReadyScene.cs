/*
 * Pre-level screen that fills its labels from GameContex and may show an interstitial once. It
 * leads either into the play scene or back to another scene via the back button or Escape.
 */
using UnityEngine;
using PriraDor;

public class ReadyScene : MonoBehaviour
{
    private static ReadyScene _instance;

    public static ReadyScene Instance
    {
        get
        {
            // Found with FindObjectOfType on first access and cached; stays null if no ReadyScene
            // exists.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<ReadyScene>();
            }
            return _instance;
        }
    }

    public UILabel numLifeCenter, numLevelCenter, numLevelTop, numScoreTop, numCoinTop;
    // Use this for initialization
    void Start()
    {
        // Each label is a decoded prefix followed by the current value.
        numLifeCenter.text = EncryptManager.getInstance().decode("GkE=") + GameContex.numLifes.ToString();
        numLevelCenter.text = EncryptManager.getInstance().decode("U0w=") + GameContex.curLevel.ToString();
        numLevelTop.text = EncryptManager.getInstance().decode("U0w=") + GameContex.curLevel.ToString();

        ChangeCoin();
        SetScore(GameContex.numScore);

        //Admob
        if (GameContex.admobShowReadyScene)
        {
            // The flag is consumed here, so the interstitial is shown on at most one ReadyScene
            // start until something sets the flag again.
            ShowAdmob.Instance.ShowBigBanner();
            GameContex.admobShowReadyScene = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape loads the same scene as ButtonBack.
            Application.LoadLevel(EncryptManager.getInstance().decode("Kg4DFw=="));
        }
    }

    public void ButtonPlay()
    {
        SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("LwAHHA=="));
    }

    public void ButtonBack()
    {
        SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("Kg4DFw=="));
    }

    public void SetScore(int Score)
    {

        // Picks a prefix by the score's size before appending it. For example, 42 fails the first
        // test and matches Score < 100, and 1234 matches Score < 10000. A negative score takes the
        // first branch.
        if (Score < 10)
        {
            numScoreTop .text = EncryptManager.getInstance().decode("UlFeQkU=") + Score;
        }
        else if (Score < 100)
        {
            numScoreTop .text = EncryptManager.getInstance().decode("UlFeQg==") + Score;
        }
        else if (Score < 1000)
        {
            numScoreTop .text = EncryptManager.getInstance().decode("UlFe") + Score;
        }
        else if (Score < 10000)
        {
            numScoreTop .text = EncryptManager.getInstance().decode("UlE=") + Score;
        }
        else if (Score < 100000)
        {
            numScoreTop .text = EncryptManager.getInstance().decode("Ug==") + Score;
        }
        else
        {
            numScoreTop .text = EncryptManager.getInstance().decode("") + Score;
        }
    }

    public void ChangeCoin()
    {
        // Only two widths: coin counts below 10, including negatives, get one prefix and all
        // others get the other.
        if (GameContex.numCoin < 10)
        {
            numCoinTop.text = EncryptManager.getInstance().decode("GkFe") + GameContex.numCoin;
        }
        else
        {
            numCoinTop.text = EncryptManager.getInstance().decode("GkE=") + GameContex.numCoin;
        }
    }
}
