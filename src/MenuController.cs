/*
 * Runs the main menu. Start reads the music, sound, language, player name and cat color from
 * PlayerPrefs and applies them to the icons, music, titles and cat models. It also schedules a cat
 * blink first after 10 s and then every 40 s. The small button scripts find the object named
 * "MenuController" and call its public methods, and each setter writes its new value back to
 * PlayerPrefs so the next Start restores it. Music plays only while both musicState and soundState
 * are "on". ContinueGame loads the "game" level only when a player name is set and otherwise
 * reopens the name dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	
	/// <summary>
	/// Holds "on" or "off". Every check compares against "on", so any other stored value acts as
	/// off. PatCat reads soundState directly.
	/// </summary>
	public string musicState="on";
	public string soundState="on";
	public GameObject MusicIconOff;
	public GameObject SoundIconOff;
	public GameObject MusicClip;
	public GameObject NameOverlay;
	
	/// <summary>
	/// Empty means no name has been entered yet. ContinueGame uses this to choose between loading
	/// the game and starting the name dialog.
	/// </summary>
	private string PlayerName=string.Empty;
	/// <summary>
	/// True while the panel is open. The open and close coroutines change it only at their end,
	/// after their wait.
	/// </summary>
	private bool settingsState; 
	private bool languagesState;
	
	public GameObject catTouchTrigger;//для мигания кота
	
	public GameObject Palette;//ссылка на палитру
	public string catColor;//выбранный цвет кота
	
	public GameObject redMainCat; //ссылка на красного кота
	public GameObject redMainEyes;//ссылка на глаза красного кота
	public GameObject tigerMainCat;//ссылка на тигрового кота
	public GameObject tigerMainEyes;//ссылка на глаза тигрового
	public GameObject siamMainCat;//ссылка на сиамского кота
	public GameObject siamMainEyes;//ссылка на глаза сиамского
	
	public string lang;//выбранный язык
	
	public Text StartMenu;
	public Text Easy;
	public Text Hard;
	public Text WYName;
	public Text InputField;
	public Text SelectColorMessage;
	
	public GameObject TitleEng;//ссылка на заголовок Игра на Английском
	public GameObject TitleRus;//ссылка на заголовок игра на Русском
    public GameObject TitleChi;//ссылка на заголовок игра на китайском
	public GameObject TitleJap;//ссылка на заголовок игра на японском
	
	public GameObject SettingsMenu;
	public GameObject SettingsBTN;
	
	public GameObject LanguagesMenu;
	public GameObject LanguagesBTN;
	
	//звуки
	public AudioClip Switch;
	public AudioClip CatPurring;
	
	/// <summary>
	/// Created by PlaySwitchSound on its first call and reused afterwards.
	/// </summary>
	private AudioSource audioMenuSFX;
	
	//тексты меню
	private string startmenu;
	private string easy;
	private string hard;
	private string titlename;
	private string colortext;
	private string wyname;
	
	private float menuTextKoefficient;
	
	private string selectcolormessage;
	
	/// <summary>
	/// Filled by StopAllAudio each time it runs.
	/// </summary>
	private AudioSource[] allAudioSources;
	
	void Start(){
		
		// A stored value replaces the "on" default only when its key exists.
		if (PlayerPrefs.HasKey("Music")) {
			musicState = PlayerPrefs.GetString("Music");
		}
		
		if (PlayerPrefs.HasKey("Sound")) {
			soundState = PlayerPrefs.GetString("Sound");
		}
		
		if (musicState=="on") {
			MusicIconOff.SetActive(false);
		} else {
			MusicIconOff.SetActive(true);
		}
		
		
		// Music is played or stopped only when sound is on. With sound off, only the icons are
		// set.
		if (soundState=="on") {
			if (musicState=="on") {
				MusicClip.audio.Play();
			}
			else {
				MusicClip.audio.Stop();
			}
			
			SoundIconOff.SetActive(false);
		} else {
			SoundIconOff.SetActive(true);
		}
		
		// GetString returns an empty string for a missing key, so a missing or empty language
		// falls back to "eng".
		if (PlayerPrefs.GetString("Language")!=string.Empty) {
			lang=PlayerPrefs.GetString("Language");
		}
		else {
			lang="eng";
		}
		
		// A saved name shows the color palette at once, the same as SetPlayerName does after the
		// name dialog.
		if (PlayerPrefs.GetString("PlayerName")!=string.Empty) {
			PlayerName=PlayerPrefs.GetString("PlayerName");
			Palette.SetActive(true);
		}
		else {
			PlayerName=string.Empty;
		}
		
		if (PlayerPrefs.GetString("SelectedColor")!=string.Empty) {
			catColor=PlayerPrefs.GetString("SelectedColor");
		}
		else {
			catColor="red";
		}
		
		// Both calls save their value again, and SetColor also plays the switch sound when sound
		// is on.
		SetLanguage(lang);
		SetColor(catColor);
		
		//запускаем моргание котиков
		InvokeRepeating("catBlinking",10f,40f);

	}

	//котики моргают
	void catBlinking(){
		
		// Called by InvokeRepeating. It only hides the current cat's eyes. Showing them again is
		// left to other code, for example PatCat.Update, which re-enables the eyes whenever its
		// own AudioSource is not playing.
		if (soundState=="on") {
			catTouchTrigger.audio.Play();
		}

		// An unknown color hides the red cat's eyes, matching SetColor's default.
		switch (catColor){
			case "red": redMainEyes.SetActive(false); break;
			case "tiger": tigerMainEyes.SetActive(false); break;
			case "siam": siamMainEyes.SetActive(false); break;
		default: redMainEyes.SetActive(false); break;}
	}
	
	//закрываем всех котиков
	void ResetAllCats(){
		// Hides every cat body and every pair of eyes so SetColor can then show exactly one cat.
		redMainEyes.SetActive(false);
		redMainCat.SetActive(false);
		tigerMainCat.SetActive(false);
		tigerMainEyes.SetActive(false);
		siamMainCat.SetActive(false);
		siamMainEyes.SetActive(false);
	}

	//выбор цвета кота
	public void SetColor(string catCol){
		// Plays the click, hides all cats, then stores and saves the color before showing the
		// matching body and eyes. An unknown string such as "blue" is still saved as given but
		// displays the red cat.
		PlaySwitchSound();
		
		ResetAllCats();
		
		catColor=catCol;
		
		PlayerPrefs.SetString("SelectedColor",catColor);
		
		switch (catColor){
			case "red": 
				redMainEyes.SetActive(true);
				redMainCat.SetActive(true);
				break;
			case "tiger": 
				tigerMainCat.SetActive(true);
				tigerMainEyes.SetActive(true);
				break;
			case "siam": 
				siamMainCat.SetActive(true);
				siamMainEyes.SetActive(true);
				break;
			default: 
				redMainEyes.SetActive(true);
				redMainCat.SetActive(true);
				break;
		}
	}
	
	/// <summary>
	/// Only four title objects exist, so "fra", "ger", "ita" and "spa" all reuse the English title.
	/// </summary>
	void ResetAllMenus(){
		TitleEng.SetActive(false);
		TitleRus.SetActive(false);
		TitleChi.SetActive(false);
		TitleJap.SetActive(false);
	}
	
	//устанавливаем выбранный язык
	public void SetLanguage(string lang){
		// Each case picks the title, sets the five menu strings and assigns a font to the six Text
		// fields. Latin and Cyrillic languages load "Font/heinrich_text" from Resources, while
		// Chinese and Japanese use Unity's built-in Arial.
		ResetAllMenus();
		switch (lang){
			case "eng": 
				TitleEng.SetActive(true);
				startmenu="Start new game";
				easy="Easy";
				hard="Hard";
				titlename="What is your name?";
				colortext="Tap to choose color and pat the cat.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			case "rus": 
				TitleRus.SetActive(true);
				startmenu="Новая игра";
				easy="Легко";
				hard="Трудно";
				titlename="Как тебя зовут?";
				colortext="Выбери цвет и погладь котеночка.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			case "chi": 
				TitleChi.SetActive(true);
				startmenu="开始新游戏";
				easy="简单的游戏";
				hard="艰苦的比赛";
				titlename="你叫什么名字？";
				colortext="选择你的颜色，抚摸着小猫。";
                SelectColorMessage.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                StartMenu.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                Easy.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                Hard.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                WYName.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                InputField.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
				break;
			case "fra": 
				TitleEng.SetActive(true);
				startmenu="Nouveau jeu";
				easy="Facile";
				hard="Dur";
				titlename="Quel est votre nom?";
				colortext="Choisissez votre couleur et caressé le chaton.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			case "ger": 
				TitleEng.SetActive(true);
				startmenu="Neues Spiel";
				easy="Leicht";
				hard="Schwer";
				titlename="Wie ist dein Name?";
				colortext="Tippen Sie auf, um Farbe und pat Katze zu wählen.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			case "ita": 
				TitleEng.SetActive(true);
				startmenu="Nuovo gioco";
				easy="Facile";
				hard="Duro";
				titlename="Come ti chiami?";
				colortext="Toccare per scegliere il colore e pat gattino.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			case "jap": 
				TitleJap.SetActive(true);
				startmenu="新しいゲームを開始します";
				easy="簡単なゲーム";
				hard="難しいゲーム";
				titlename="お名前は何ですか？";
				colortext="あなたの色を選択して、子猫を撫で。";
                SelectColorMessage.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                StartMenu.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                Easy.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                Hard.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                WYName.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                InputField.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
				break;
			case "spa": 
				TitleEng.SetActive(true);
				startmenu="Nuevo juego";
				easy="Fácil";
				hard="Duro";
				titlename="Cuál es tu nombre?";
				colortext="Toque para elegir el color y el gatito pat.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;
			// An unknown language code gets the English title and text, but the code itself is
			// still saved to PlayerPrefs at the end.
			default: 
				TitleEng.SetActive(true);
				startmenu="Start new game";
				easy="Easy";
				hard="Hard";
				titlename="What is your name?";
				colortext="Tap to choose color and pat the cat.";
				SelectColorMessage.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				StartMenu.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Easy.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				Hard.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				WYName.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				InputField.font=(Font)Resources.Load("Font/heinrich_text",typeof(Font));
				break;}
		
		
		// Sizes scale with screen height. On a 1080-pixel-high screen, 0.065 gives round(70.2)=70,
		// 0.038 gives round(41.04)=41, and 0.075 gives round(81)=81.
		StartMenu.fontSize=calculateFontSize(0.065f);
		Easy.fontSize=calculateFontSize(0.065f);
		Hard.fontSize=calculateFontSize(0.065f);
		SelectColorMessage.fontSize=calculateFontSize(0.038f);
		WYName.fontSize=calculateFontSize(0.075f);
		InputField.fontSize=calculateFontSize(0.075f);
		
		// InputField gets a font and size here but no text; its text is cleared in StartNewGame.
		StartMenu.text=startmenu;
		Easy.text=easy;
		Hard.text=hard;
		SelectColorMessage.text=colortext;
		WYName.text=titlename;
		
		PlayerPrefs.SetString("Language",lang);
	}
	
	int calculateFontSize(float menuTextKoefficient)
	{
		// Rounds before the cast, so 70.6 becomes 71 instead of being truncated to 70.
		return (int)Mathf.Round(Screen.height*menuTextKoefficient);
	}

	//играем звук переключения
	void PlaySwitchSound(){
		// Every switch sound reuses one AudioSource added to this object, so a new click replaces
		// the clip and restarts the source.
		if (soundState=="on") {
			if (audioMenuSFX==null) audioMenuSFX = gameObject.AddComponent<AudioSource>();
			audioMenuSFX.clip = Switch;
			audioMenuSFX.Play();
		}
	}
	
	//листаем языки
	public void LanguagesToggle(){
		PlaySwitchSound();
		// Chooses open or close from languagesState and starts the matching coroutine by name.
		if (!languagesState) {
			StartCoroutine("LanguagesDown");
		} 
		else {
			StartCoroutine("LanguagesUp");
		}
		
	}
	
	//листаем настройки
	public void SettingToggle(){
		PlaySwitchSound();
		if (!settingsState) {
			StartCoroutine("SettingDown");
		} 
		else {
			StartCoroutine("SettingUp");
		}

	}
	
	/// <summary>
	/// The button's slide animation gets 0.2 s before the button is hidden and the language menu
	/// slides in. The open flag is set only after that.
	/// </summary>
	IEnumerator LanguagesDown(){
		LanguagesBTN.animation.Play ("LanguagesBNTdown");
		yield return new WaitForSeconds(0.2f);
		LanguagesBTN.SetActive(false);
		LanguagesMenu.animation.Play ("LanguagesUP");
		languagesState = true;
	}
	
	/// <summary>
	/// Closing runs in reverse: the menu slides away first, and 0.3 s later the button returns.
	/// </summary>
	IEnumerator LanguagesUp(){
		LanguagesMenu.animation.Play("LanguagesDown");
		yield return new WaitForSeconds(0.3f);
		LanguagesBTN.SetActive(true);
		LanguagesBTN.animation.Play ("LanguagesBNTup");
		languagesState = false;

	}
	
	/// <summary>
	/// Same pattern as LanguagesDown, applied to the settings button and menu.
	/// </summary>
	IEnumerator SettingDown(){
		SettingsBTN.animation.Play ("SettingsBNTdown");
		yield return new WaitForSeconds(0.2f);
		SettingsBTN.SetActive(false);
		SettingsMenu.animation.Play ("SettingsUP");
		settingsState = true;
	}
	
	/// <summary>
	/// Same pattern as LanguagesUp, applied to the settings menu.
	/// </summary>
	IEnumerator SettingUp(){
		SettingsMenu.animation.Play("SettingsDown");
		yield return new WaitForSeconds(0.3f);
		SettingsBTN.SetActive(true);
		SettingsBTN.animation.Play ("SettingsBNTup");
		settingsState = false;

	}


	
	/// <summary>
	/// With sound off, the music is left untouched and only the flag and icon change. Turning sound
	/// on later starts the music if this flag is "on".
	/// </summary>
	public void MusicToggle(){
		if (musicState == "on") {
			if (soundState=="on") {
				MusicClip.audio.Stop ();
			}
			MusicIconOff.SetActive(true);
			musicState = "off";
		}
		else {
			if (soundState=="on") {
				MusicClip.audio.Play ();
			}
			musicState = "on";
			MusicIconOff.SetActive(false);
		}
		
		PlayerPrefs.SetString("Music",musicState);
	}
	
	/// <summary>
	/// Turning sound off stops every AudioSource in the scene, music included. Turning it on
	/// restarts only the music, and only when musicState is "on".
	/// </summary>
	public void SoundToggle(){
		if (soundState == "on") {
			SoundIconOff.SetActive(true);
			soundState = "off";
			StopAllAudio();
		}
		else {
			if (musicState=="on") {
				MusicClip.audio.Play ();
			}
			
			soundState = "on";
			SoundIconOff.SetActive(false);
		}
		
		PlayerPrefs.SetString("Sound",soundState);
	}
	
	//назначаем и запоминаем имя игрока
	public void SetPlayerName(string name){
		// Saves the name immediately and shows the palette. SetNameDoneBTN calls this only with
		// non-empty text.
		PlaySwitchSound();
		PlayerName=name;
		PlayerPrefs.SetString("PlayerName",PlayerName);
		Palette.SetActive(true);
	}
	
	//стартуем новую игру
	public void StartNewGame(){
		// Clears the name in memory only, not in PlayerPrefs. SetColor("red") also saves "red" and
		// plays a second click when sound is on.
		PlaySwitchSound();

		PlayerName=string.Empty;
		SetColor("red");
		InputField.text=string.Empty;
		NameOverlay.SetActive(true);//диалог ввода имени
	}
	
	//стартуем продолжение игры
	public void ContinueGame(bool hard){
		// "Limit" is saved as 10 for easy and 100 for hard before the "game" level is loaded
		// through AutoFade.
		if (PlayerName!=string.Empty) {
			if(!hard)PlayerPrefs.SetInt("Limit",10);
			else PlayerPrefs.SetInt("Limit",100);
			AutoFade.LoadLevel("game",0.5f,1f,Color.black);
		}
		else {
			StartNewGame();
		}
	}

	void StopAllAudio(){
		// Collects the AudioSource components currently in the scene and stops each one.
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach ( var audioS in allAudioSources)
		{
			audioS.Stop();
		}
	}

}
