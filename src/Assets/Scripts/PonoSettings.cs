/*
 * Settings menu that loads the saved graphics level and volumes from PlayerPrefs, shows them in
 * toggle checkmarks and sliders, and applies the volumes to the listed in-game audio sources.
 * Slider and button handlers change the in-memory values and visuals at once. Only SaveSettings
 * writes PlayerPrefs and applies the quality level, and CloseGame saves before quitting. Graphics
 * levels 0, 1 and 2 mean low, medium and high, and each graphics toggle's first child is its
 * checkmark.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PonoSettings : MonoBehaviour
{
    public GameObject LowGraphicsToggle;
    public GameObject MediumGraphicsToggle;
    public GameObject HighGraphicsToggle;

    bool useLowGraphics;
    bool useMediumGraphics;
    bool useHighGraphics;
    int currentGraphicSettings;
    public Slider SoundFXSlider;
    float SoundFXLevel;
    public Slider MusicSlider;
    float MusicLevel;
    public GameObject SoundFXMuteToggle;
    public GameObject MusicMuteToggle;
    bool SoundFXMutebool = false;
    bool MusicMutebool = false;
    public AudioSource TesterFX;
    public List<AudioSource>musicInGame;
    public List<AudioSource>AudioFXInGame;

    void Start()
    {

        // GetInt returns 0 when nothing was saved, so a first run starts on low; a value outside
        // 0–2 leaves all three flags false and no checkmark shown.
        currentGraphicSettings = PlayerPrefs.GetInt("GraphicsLevel");
        if (currentGraphicSettings == 0){
            this.useLowGraphics = true;
            this.useMediumGraphics = false;
            this.useHighGraphics= false;
        }
        else if (currentGraphicSettings == 1){
            this.useLowGraphics = false;
            this.useMediumGraphics = true;
            this.useHighGraphics = false;
        }
        else if (currentGraphicSettings == 2){
            this.useLowGraphics = false;
            this.useMediumGraphics = false;
            this.useHighGraphics = true;
        }

        // Both volumes default to 1 (full) when nothing was saved.
        SoundFXLevel = PlayerPrefs.GetFloat("SoundFXLevel", 1f);
        MusicLevel = PlayerPrefs.GetFloat("MusicLevel", 1f);

        SoundFXSlider.value = SoundFXLevel;
        MusicSlider.value = MusicLevel;

        foreach (AudioSource source in AudioFXInGame){
            source.volume = SoundFXLevel;
        }

        foreach (AudioSource source in musicInGame){
            source.volume = MusicLevel;
        }

        LowGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useLowGraphics);
        MediumGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useMediumGraphics);
        HighGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useHighGraphics);

        // Running both handlers syncs the mute icons with the loaded levels; ChangeAudioFXSettings
        // also starts TesterFX, so the test sound plays when the menu starts.
        ChangeMusicSettings();
        ChangeAudioFXSettings();
    }

    public void SaveSettings(){
        PlayerPrefs.SetInt("GraphicsLevel", currentGraphicSettings);
        PlayerPrefs.SetFloat("SoundFXLevel", SoundFXLevel);
        PlayerPrefs.SetFloat("MusicLevel", MusicLevel);

        foreach (AudioSource source in AudioFXInGame){
            source.volume = SoundFXLevel;
        }

        foreach (AudioSource source in musicInGame){
            source.volume = MusicLevel;
        }
        // The quality level changes only here, so picking a graphics option has no effect until
        // settings are saved.
        QualitySettings.SetQualityLevel(currentGraphicSettings);
    }

    public void ChangeGraphicSettings(int ChangedSetting){
        currentGraphicSettings = ChangedSetting;
        if (ChangedSetting == 0){
            this.useLowGraphics = true;
            this.useMediumGraphics = false;
            this.useHighGraphics = false;
        }
        else if (ChangedSetting == 1){
            this.useLowGraphics = false;
            this.useMediumGraphics = true;
            this.useHighGraphics = false;
        }
        else if (ChangedSetting == 2){
            this.useLowGraphics = false;
            this.useMediumGraphics = false;
            this.useHighGraphics = true;
        }
        
        LowGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useLowGraphics);
        MediumGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useMediumGraphics);
        HighGraphicsToggle.transform.GetChild(0).gameObject.SetActive(useHighGraphics);
    }

    public void ChangeAudioFXSettings(){
        SoundFXLevel = SoundFXSlider.value;

        // Mute follows the slider: exactly 0 counts as muted and any other value unmutes. The
        // toggle's first child is shown when sound is on, and its second when muted.
        if (SoundFXMutebool == false && SoundFXLevel == 0){
            SoundFXMutebool = true;
        }
        if (SoundFXMutebool == true && SoundFXLevel != 0){
            SoundFXMutebool = false;
        }
    
        // Only TesterFX hears the new level now; the AudioFXInGame sources get it on the next
        // SaveSettings.
        TesterFX.volume = SoundFXLevel;

        if (!TesterFX.isPlaying)
            TesterFX.Play();


        SoundFXMuteToggle.transform.GetChild(0).gameObject.SetActive(!SoundFXMutebool);
        SoundFXMuteToggle.transform.GetChild(1).gameObject.SetActive(SoundFXMutebool);
    }

    public void ChangeMusicSettings(){
        MusicLevel = MusicSlider.value;
        
        if (MusicMutebool == false && MusicLevel == 0){
             MusicMutebool = true;
        }
        if (MusicMutebool == true && MusicLevel != 0){
            MusicMutebool = false;
        }
        
        // Unlike sound effects, music volume reaches every music source at once as the slider
        // moves.
        foreach (AudioSource source in musicInGame){
            source.volume = MusicLevel;
        }

        MusicMuteToggle.transform.GetChild(0).gameObject.SetActive(!MusicMutebool);
        MusicMuteToggle.transform.GetChild(1).gameObject.SetActive(MusicMutebool);
    }

    public void CloseGame(){
        SaveSettings();
        Application.Quit();
    }
}
