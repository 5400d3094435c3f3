/*
 * In-game settings popup. ManualStart restores the saved volume and quality values into the
 * sliders, fills in the quality label and attaches the quit, restart, shortcuts and fullscreen
 * click handlers. The slider handlers read UISlider.current, apply the value, and save it to
 * PlayerPrefs under the same keys ManualStart reads, so the settings carry over to the next
 * opening. ManualStart and OnQualityChange share the quality state through selectedQualityLevel,
 * autodetectQuality and the localized name list, whose order follows QualityDetection's allowed
 * levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameMenu : IngamePopup
{
    public UIButton RestartButton;
    public UIButton QuitButton;
    public UICheckbox ShortcutsCheckbox;
    public UICheckbox FullscreenCheckbox;
    public UISlider volume;
    public UISlider genericVolume;
    public UISlider Quality;
    public UILabel QualityLabel;
    /// <summary>
    /// Localized names in the order GetAllowedQualityLevels returns them. A quality index is a
    /// position in this list, and its Count is the N in the slider mapping.
    /// </summary>
    private List<string> localizedQualityNames;
    private bool autodetectQuality;
    private int selectedQualityLevel;
    protected override void ManualStart()
    {
        localizedQualityNames = new List<string>();
        foreach (var quality in QualityDetection.GetAllowedQualityLevels())
        {
            localizedQualityNames.Add(Localization.Localize(quality.ToString()));
        }

        autodetectQuality = QualityDetection.IsAutodetectQuality();
        // The saved level is used directly as an index into localizedQualityNames below, so when
        // autodetect is off it must be smaller than the number of allowed levels.
        selectedQualityLevel = PlayerPrefs.GetInt("SelectedQualityLevel", (int)QualityDetection.DetectQuality());
        // Autodetect sits at 0. Quality index i maps to slider value (i+1)/N. With 4 allowed
        // levels, index 0 sits at 0.25 and the last index at 1.0.
        Quality.sliderValue = autodetectQuality ? 0f : ((selectedQualityLevel + 1) * 1f) / localizedQualityNames.Count;

        QualityLabel.text = string.Format(Localization.Localize("QualityName"), autodetectQuality ? Localization.Localize("AutodetectQuality") : localizedQualityNames[selectedQualityLevel]);

        persistent = true;

        volume.sliderValue = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        genericVolume.sliderValue = PlayerPrefs.GetFloat("GenericVolume", 1f);

        transform.localPosition = new Vector3(0, 0, -40);
        // The shortcuts click handler flips the flag rather than reading the checkbox, so the
        // checkbox has to start in the same state as ShowShortcuts.
        if (The.gameLogic.gui.ShowShortcuts)
        {
            ShortcutsCheckbox.startsChecked = true;
        }
        UIEventListener.Get(QuitButton.gameObject).onClick = delegate(GameObject e)
        {
            Debug.Log("Quit button!");
            Close();
            The.gameLogic.OnQuit();
            Session.FinishLevel(FinishState.Lose);

            // Quit loads the main menu after 3 seconds. Restart runs the same closing steps and
            // loads the current level again.
            The.gameLogic.LoadSceneDelayed("MainMenu", 3f);
        };

        UIEventListener.Get(RestartButton.gameObject).onClick = delegate(GameObject e)
        {
            Close();
            The.gameLogic.OnQuit();
            Session.FinishLevel(FinishState.Lose);
            The.gameLogic.LoadSceneDelayed(Application.loadedLevelName, 3f);
        };

        UIEventListener.Get(ShortcutsCheckbox.gameObject).onClick = delegate(GameObject e)
        {
            The.gameLogic.gui.ShowShortcuts = !The.gameLogic.gui.ShowShortcuts;
            // Hiding deactivates every currently active object tagged ShortCut. Showing only sets
            // the flag and reactivates nothing here.
            if (!The.gameLogic.gui.ShowShortcuts)
            {
                Debug.Log("Hiding shortcuts!");
                foreach (var sh in GameObject.FindGameObjectsWithTag("ShortCut"))
                {
                    sh.SetActive(false);
                }
            }
            else
            {
                Debug.Log("showing shortcuts!");
            }
        };

        UIEventListener.Get(FullscreenCheckbox.gameObject).onClick = delegate(GameObject e)
        {
            Utils.ToggleScreen();
        };

        // Aligns the fullscreen checkbox with the current screen mode, because its click handler
        // only toggles the mode and never reads the box.
        SyncFullScreen();
    }

    void OnVolumeChange()
    {
        // Saved under the key ManualStart reads, where the default is 0.5 when nothing has been
        // stored yet.
        Music.SetVolume(UISlider.current.sliderValue);
        PlayerPrefs.SetFloat("MusicVolume", UISlider.current.sliderValue);

    }

    private void OnGenericVolumeChange()
    {
        // One slider value drives both Unity's master listener volume and NGUI's UI sound volume.
        // It is saved as GenericVolume, which defaults to 1 in ManualStart.
        AudioListener.volume = UISlider.current.sliderValue;
        PlayerPrefs.SetFloat("GenericVolume", UISlider.current.sliderValue);
        NGUITools.soundVolume = UISlider.current.sliderValue;
    }

    private void OnQualityChange()
    {
        // Inverse of the mapping in ManualStart. With N=4, 1.0 gives 3, 0.25 gives 0 and 0.6 gives
        // 1.4, which truncates to 1. The cast truncates toward zero, so 0.2 gives -0.2 and then 0.
        // The result is negative only when N*value is below 0, so on a 0..1 slider only 0 selects
        // autodetect.
        selectedQualityLevel = (int)((localizedQualityNames.Count * UISlider.current.sliderValue) - 1);
        if (selectedQualityLevel < 0)
        {
            autodetectQuality = true;
            selectedQualityLevel = 0;
        }
        else
        {
            autodetectQuality = false;
        }
        // Both keys are written and flushed before the label changes. When autodetect is on, the
        // stored level is reset to 0.
        PlayerPrefs.SetInt("AutodetectQuality", autodetectQuality ? 1 : 0);
        PlayerPrefs.SetInt("SelectedQualityLevel", selectedQualityLevel);
        PlayerPrefs.Save();

        if (autodetectQuality)
        {
            QualityLabel.text = string.Format(Localization.Localize("QualityName"), Localization.Localize("AutodetectQuality"));
        }
        else
        {
            QualityLabel.text = string.Format(Localization.Localize("QualityName"), localizedQualityNames[selectedQualityLevel]); 
        }

        // Reads the level from PlayerPrefs before and after AutoChooseQualityLevel. The second
        // read leaves the field holding whatever is stored once that call returns.
        selectedQualityLevel = PlayerPrefs.GetInt("SelectedQualityLevel", (int)QualityDetection.DetectQuality());
        QualityDetection.AutoChooseQualityLevel();
        selectedQualityLevel = PlayerPrefs.GetInt("SelectedQualityLevel", (int)QualityDetection.DetectQuality());
    }

    /// <summary>
    /// Copies Screen.fullScreen into both the initial and the current checked state of the box.
    /// </summary>
    public void SyncFullScreen()
    {
        if (Screen.fullScreen)
        {
            FullscreenCheckbox.startsChecked = true;
            FullscreenCheckbox.isChecked = true;
        }
        else
        {
            FullscreenCheckbox.startsChecked = false;
            FullscreenCheckbox.isChecked = false;
        }
    }
}
