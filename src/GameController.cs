/*
 * Runs one round of the bubble-catching game and holds state that other scripts read: count,
 * Language and soundState. Start reads the player's choices from PlayerPrefs, shows the chosen cat
 * and a localized start screen, and fills in the counter text. CreateNewBubble (called by
 * MedalDestroy when a medal is clicked) spawns a bubble below the view, and Update lifts it each
 * frame; if it reaches y = 7 the round is lost. A caught bubble leads to CatchBubble and
 * ShowMedal. Once count reaches Limit, the next CreateNewBubble ends the round as won. EndGame
 * shows the result, and RestoreVase resets the props a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Number of bubbles spawned so far this round; it is raised before each new bubble is cloned
    /// and reset to 0 by EndGame.
    /// </summary>
    public int count;
    /// <summary>
    /// Bubbles needed to win. It starts from PlayerPrefs "Limit"; EndGame sets it to 10 after a
    /// loss and to 100 after a win at 10.
    /// </summary>
    public int Limit;

    /// <summary>
    /// Horizontal position of the most recent bubble. It is 0 until the first spawn, and
    /// CatchBubble uses its sign to pick the jump side.
    /// </summary>
    private float x;

    /// <summary>
    /// The single source created in Start, shared by the looping game music and the win/lose
    /// melodies, so assigning a melody replaces the music.
    /// </summary>
    private AudioSource audioSFX;

    public AudioClip LostMelody;
    public AudioClip WinMelody;
    public AudioClip GameMusic;    

    public GameObject TriggerStartGame;
    public GameObject StartEng;
    public GameObject StartRus;
    public GameObject StartChi;    
    public GameObject StartFra;
    public GameObject StartGer;
    public GameObject StartIta;    
    public GameObject StartJap;
    public GameObject StartSpa;
  
    public GameObject CurtainTop;
    public GameObject CurtainRight;
    public GameObject CurtainLeft;

    public GameObject lostGameImageBg;
    public GameObject LostSpa;
    public GameObject LostEng;
    public GameObject LostChi;
    public GameObject LostRus;
    public GameObject LostJap;
    public GameObject LostFra;

    public GameObject WinSpa;
    public GameObject WinEng;
    public GameObject WinRus;
    public GameObject WinGer;
    public GameObject WinChi;
    public GameObject WinJap;
    public GameObject WinIta;    
    public GameObject WinFra;
    public GameObject SunRays;
    public GameObject Stars10;
    public GameObject Stars100;
    public GameObject RedCat;
    public GameObject TigerCat;
    public GameObject SiamCat;
    public GameObject CatRed;
    public GameObject CatTiger;
    public GameObject CatSiam;

    public GameObject bubble;
    public GameObject medal;
    public GameObject ExitBtn;
    public GameObject Restart10Btn;
    public GameObject Restart100Btn;
    private GameObject newbubble;
    private GameObject newmedal;
    private GameObject lampObject;
    private Lamp lamp;

    public Animator AnimatorRedCat;
    public Animator AnimatorTigerCat;
    public Animator AnimatorSiamCat;

    public Animator AnimatorLamp;

    public Text leftText;

    public GameObject ScoreText;

    public GameObject VaseGood;
    public GameObject VaseBroken;

    public string SelectedColor;
    public string Language;

    public string playerName;
    private AudioSource[] allAudioSources;

    /// <summary>
    /// Both flags default to "on" and are overridden in Start only when the matching PlayerPrefs
    /// key exists.
    /// </summary>
    public string musicState = "on";
    public string soundState = "on";

    /// <summary>
    /// Localized middle phrase of the counter text, placed between the player name and the number
    /// of bubbles left.
    /// </summary>
    private string gamecounter;
    
    void Start()
    {
        SelectedColor = PlayerPrefs.GetString("SelectedColor");
        playerName = PlayerPrefs.GetString("PlayerName");
        Language = PlayerPrefs.GetString("Language");
        Limit = PlayerPrefs.GetInt("Limit");       

        // Must be created before PlayGameMusic below, which reads audioSFX.
        audioSFX = gameObject.AddComponent<AudioSource>();

        if (PlayerPrefs.HasKey("Music"))
        {
            musicState = PlayerPrefs.GetString("Music");
        }
        
        if (PlayerPrefs.HasKey("Sound"))
        {
            soundState = PlayerPrefs.GetString("Sound");
        }

        PlayGameMusic();

        // Only "red", "tiger" and "siam" are handled; any other value, including an empty one,
        // leaves every cat hidden.
        if (SelectedColor == "red")
        {
            RedCat.SetActive(true);
            CatRed.SetActive(true);
        }


        if (SelectedColor == "tiger")
        {
            TigerCat.SetActive(true);
            CatTiger.SetActive(true);
        }

        if (SelectedColor == "siam")
        {
            SiamCat.SetActive(true);
            CatSiam.SetActive(true);
        }

        // Moves the bubble template itself to (x, -6); x is still 0 here.
        bubble.transform.position = new Vector2(x, -6);

        // An unknown or empty language falls back to English. Chinese and Japanese use the
        // built-in Arial font, and all others load Font/heinrich_text from Resources.
        switch (Language)
        {
            case "eng":
                StartEng.SetActive(true);
                gamecounter = " has to catch ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            case "rus":
                StartRus.SetActive(true);
                gamecounter = " должен поймать ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            case "chi":
                StartChi.SetActive(true);
                gamecounter = " 离开赶上 ";                
                leftText.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                break;
            case "fra":
                StartFra.SetActive(true);
                gamecounter = " ont pour attraper ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            case "ger":
                StartGer.SetActive(true);
                gamecounter = " haben zu fangen ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            case "ita":
                StartIta.SetActive(true);                
                gamecounter = " deve prendere ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            case "jap":
                StartJap.SetActive(true);
                gamecounter = " キャッチする ";                
                leftText.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                break;
            case "spa":
                StartSpa.SetActive(true);
                gamecounter = " tienes que coger ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
            default:
                StartEng.SetActive(true);
                gamecounter = " has to catch ";
                leftText.font = (Font)Resources.Load("Font/heinrich_text", typeof(Font));
                break;
        }
        
        
        // Font size is 6.5% of the screen height; for example, 1080 px gives round(70.2) = 70.
        leftText.fontSize = calculateFontSize(0.065f);
        // With count 0 and Limit 10 this reads "<name> has to catch 10".
        leftText.text = playerName + gamecounter + (Limit - count);
    }

    private int calculateFontSize(float menuTextKoefficient)
    {
        // Rounds a fraction of the screen height to whole pixels.
        return (int)Mathf.Round(Screen.height * menuTextKoefficient);
    }

    public void PlayGameMusic()
    {
        // Starts the music only when it isn't already playing and both soundState and musicState
        // are "on".
        if (!audioSFX.isPlaying && soundState == "on" && musicState == "on")
        {
            audioSFX.clip = GameMusic;
            audioSFX.loop = true;
            // Rewinds to the start so the music always begins from the top.
            audioSFX.time = 0;
            audioSFX.volume = 0.6f;
            audioSFX.Play();
        }
    }

    public void CreateNewBubble()
    {
        
        // The test runs before the increment. With Limit 10, the tenth call spawns bubble 10
        // (count becomes 10), and the eleventh call, made after that bubble's medal, ends the
        // round as won.
        if (count >= Limit)
        {            
            EndGame("win");
        }
        else
        {
            ScoreText.SetActive(true);           
            // Shows Limit minus count before the increment, that is, the bubbles still to catch
            // including the one about to spawn.
            leftText.text = playerName + gamecounter + (Limit - count);
            count++;
            // The clone is created after count has gone up, so any Start that reads count sees the
            // new value. It is placed at this controller's transform and moved at once.
            newbubble = Instantiate(bubble, transform.position, transform.rotation) as GameObject;
            // Random x between -5.3 and 5.3, with the bubble starting at y = -6.
            x = Random.Range(-5.3f, 5.3f);
            newbubble.transform.position = new Vector2(x, -6);
            // Clears the jump flags so the cat leaves the previous catch pose.
            ResetCatPosition();
        }
    }

    /// <summary>
    /// Clears both jump bools on the animator of the selected cat only; other cats' animators are
    /// left untouched.
    /// </summary>
    private void ResetCatPosition()
    {
        if (SelectedColor == "red")
        {
            AnimatorRedCat.SetBool("redleftjump", false);
            AnimatorRedCat.SetBool("redrightjump", false);
        }


        if (SelectedColor == "tiger")
        {
            AnimatorTigerCat.SetBool("tigerleftjump", false);
            AnimatorTigerCat.SetBool("tigerrightjump", false);
        }

        if (SelectedColor == "siam")
        {
            AnimatorSiamCat.SetBool("siamleftjump", false);
            AnimatorSiamCat.SetBool("siamrightjump", false);
        }
    }
    void Update()
    {   

        // Once DestroyBubble destroys the bubble, Unity's == reports it as null, so a caught
        // bubble stops moving and can't trigger a loss.
        if (newbubble != null)
        {            
            // Rises 0.015 units per frame, so speed depends on frame rate; at 60 fps the 13 units
            // from -6 to 7 take about 867 frames, roughly 14.4 s.
            newbubble.transform.position = new Vector2(newbubble.transform.position.x, newbubble.transform.position.y + 0.015f);
          
            if (newbubble.transform.position.y >= 7)
            {
                Destroy(newbubble);
                EndGame("lost");                
            }
        }
    }

    /// <summary>
    /// Hides the start trigger, start screens, cats, win and loss overlays, stars, sun rays and the
    /// exit/restart buttons, so EndGame can then show only the pieces for this result.
    /// </summary>
    public void ResetAllGraphics()
    {        
        TriggerStartGame.SetActive(false);

        StartEng.SetActive(false);
        StartRus.SetActive(false);
        StartChi.SetActive(false);
        StartFra.SetActive(false);
        StartGer.SetActive(false);
        StartIta.SetActive(false);
        StartJap.SetActive(false);
        StartSpa.SetActive(false);
       
        RedCat.SetActive(false);
        TigerCat.SetActive(false);
        SiamCat.SetActive(false);
       
        WinSpa.SetActive(false);
        WinEng.SetActive(false);
        WinRus.SetActive(false);
        WinGer.SetActive(false);
        WinChi.SetActive(false);
        WinJap.SetActive(false);
        WinIta.SetActive(false);
        WinFra.SetActive(false);
        SunRays.SetActive(false);
        Stars10.SetActive(false);
        Stars100.SetActive(false);
        ExitBtn.SetActive(false);
        Restart10Btn.SetActive(false);
        Restart100Btn.SetActive(false);
                
        lostGameImageBg.SetActive(false);
        LostEng.SetActive(false);
        LostRus.SetActive(false);
        LostChi.SetActive(false);
        LostFra.SetActive(false);
        LostJap.SetActive(false);
        LostSpa.SetActive(false);
        
    }


    private void EndGame(string endStatus)
    {        
        // Stopping every source first also stops the looping music on audioSFX before the result
        // melody is assigned.
        StopAllAudio();
        ResetAllGraphics();
        ExitBtn.SetActive(true);
        ScoreText.SetActive(false);        
        if (endStatus == "lost")
        {            
            // A loss sends the player back to the 10-bubble level.
            Limit = 10;
            count = 0;            
            lostGameImageBg.SetActive(true);
            Restart10Btn.SetActive(true);
            audioSFX.clip = LostMelody;

            // "ger" and "ita" have no loss screen of their own here and show the English one, as
            // does any unknown code.
            switch (Language)
            {
                case "eng":
                    LostEng.SetActive(true);
                    break;
                case "rus":
                    LostRus.SetActive(true);
                    break;
                case "chi":
                    LostChi.SetActive(true);
                    break;
                case "fra":
                    LostFra.SetActive(true);
                    break;
                case "ger":
                    LostEng.SetActive(true);
                    break;
                case "ita":
                    LostEng.SetActive(true);
                    break;
                case "jap":
                    LostJap.SetActive(true);
                    break;
                case "spa":
                    LostSpa.SetActive(true);
                    break;
                default:
                    LostEng.SetActive(true);
                    break;

            }
        }
       
        if (endStatus == "win")
        {
            SunRays.SetActive(true);
            audioSFX.clip = WinMelody;
            count = 0;
            // The order matters: the 100 check runs before the 10 check raises Limit to 100. A win
            // at 10 therefore shows only Stars10 and moves on to 100, while a win at 100 keeps
            // 100. Both cases offer Restart100Btn.
            if (Limit == 100)
            {
                Stars100.SetActive(true);
                Restart100Btn.SetActive(true);
            }
            if (Limit == 10)
            {
                Stars10.SetActive(true);
                Restart100Btn.SetActive(true);
                Limit = 100;
            }

            switch (Language)
            {
                case "eng":
                    WinEng.SetActive(true);
                    break;
                case "rus":
                    WinRus.SetActive(true);
                    break;
                case "chi":
                    WinChi.SetActive(true);
                    break;
                case "fra":
                    WinFra.SetActive(true);
                    break;
                case "ger":
                    WinGer.SetActive(true);
                    break;
                case "ita":
                    WinIta.SetActive(true);
                    break;
                case "jap":
                    WinJap.SetActive(true);
                    break;
                case "spa":
                    WinSpa.SetActive(true);
                    break;
                default:
                    WinEng.SetActive(true);
                    break;

            }
        }
        CurtainTop.animation.Play("TopCurtainDown");
        CurtainRight.animation.Play("RightCurtain");
        CurtainLeft.animation.Play("LeftCurtain");
        // The melody plays once, and only when soundState is "on"; musicState isn't checked here.
        audioSFX.loop = false;
        if (soundState == "on")
        {
            audioSFX.Play();
        }

        // Props are reset by the coroutine started here, one second later, while the result screen
        // is already shown.
        StartCoroutine("RestoreVase");

    }

    IEnumerator RestoreVase()
    {        
        // Shows the intact vase, sets its "Vase" clip to speed -1 at time 0 and hides the broken
        // vase. It then turns the lamp off in both the animator and Lamp.state, so the next
        // LightToggle turns it on again, and clears the cat's jump flags.
        yield return new WaitForSeconds(1);
        VaseGood.SetActive(true);
        VaseGood.animation.Play("Vase");
        VaseGood.animation["Vase"].speed = -1;
        VaseGood.animation["Vase"].time = 0;
        VaseBroken.SetActive(false);
        AnimatorLamp.SetBool("lighton", false);
        lampObject = GameObject.Find("Lamp");
        lamp = lampObject.GetComponent<Lamp>();
        lamp.state = false;
        ResetCatPosition();
    }

    public void CatchBubble()
    {
        // The jump side follows the last spawn's x: x <= 0 jumps left and anything greater jumps
        // right; for example, x = -2.1 jumps left and exactly 0 also counts as left.
        if (SelectedColor == "red")
        {            
            if (x <= 0)
            {
                AnimatorRedCat.SetBool("redleftjump", true);
                AnimatorRedCat.SetBool("redrightjump", false);
            }
            else
            {
                AnimatorRedCat.SetBool("redleftjump", false);
                AnimatorRedCat.SetBool("redrightjump", true);
            }
        }

        if (SelectedColor == "tiger")
        {
            if (x <= 0)
            {
                AnimatorTigerCat.SetBool("tigerleftjump", true);
                AnimatorTigerCat.SetBool("tigerrightjump", false);
            }
            else
            {
                AnimatorTigerCat.SetBool("tigerleftjump", false);
                AnimatorTigerCat.SetBool("tigerrightjump", true);
            }
        }

        if (SelectedColor == "siam")
        {
            if (x <= 0)
            {
                AnimatorSiamCat.SetBool("siamleftjump", true);
                AnimatorSiamCat.SetBool("siamrightjump", false);
            }
            else
            {
                AnimatorSiamCat.SetBool("siamleftjump", false);
                AnimatorSiamCat.SetBool("siamrightjump", true);
            }
        }
    }

    public void ShowMedal()
    {
        // Clones the medal at the world origin (0, 0), or does nothing if no medal is assigned.
        if (medal != null)
        {
            newmedal = Instantiate(medal, transform.position, transform.rotation) as GameObject;
            newmedal.transform.position = new Vector2(0, 0);
        }       
    }

    void StopAllAudio()
    {
        // Stops every active AudioSource in the scene, including audioSFX and the sources on other
        // objects.
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.Stop();
        }
    }

}
