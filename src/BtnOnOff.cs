/*
 * A two-state switch for one setting, chosen by controlType, that slides a child TweenPosition and
 * mirrors its state into PlayerPrefs and GameController. Awake writes first-run defaults and
 * starts Music, SoundEffects and UseAutoSelect in the on position; OnEnable then reconciles the
 * switch with the saved value by calling OnClick, which also pushes the change to sound volume or
 * GameController; OnDisable saves the state back. Only Music, SoundEffects, UseAutoSelect and
 * AutoRemoveNotes are stored or applied; the other four types just flip and animate.
 */
using System.Collections;
public class BtnOnOff : UnityEngine.MonoBehaviour
{
    public enum ControlType
    {
        Music,
        SoundEffects,
        AutoRemoveNotes,
        UseAutoSelect,
        HighlightNotes,
        UseLevelBest,
        NumberTapDelay,
        HideTimer
    }
    public BtnOnOff.ControlType controlType;
    private bool _isOn;
    public bool isOn
    {
        get
        {
            return this._isOn;
        }
        set
        {
            // StartCoroutine runs OnOff up to its first yield at once, before _isOn is assigned,
            // so the direction comes from the old value: off to on plays forward, on to off plays
            // reverse. Assigning _isOn first would flip the animation.
            base.StopCoroutine("OnOff");
            base.StartCoroutine(this.OnOff());
            this._isOn = value;
        }
    }
    private void Awake()
    {
        // The SoundEffects key marks whether defaults were written; on first run music, sound
        // effects and auto-select default to on and auto-remove-notes to off.
        if (!UnityEngine.PlayerPrefs.HasKey("SoundEffects"))
        {
            UnityEngine.PlayerPrefs.SetInt("Music", 1);
            UnityEngine.PlayerPrefs.SetInt("SoundEffects", 1);
            UnityEngine.PlayerPrefs.SetInt("UseAutoSelect", 1);
            UnityEngine.PlayerPrefs.SetInt("AutoRemoveNotes", 0);
        }
        if (this.controlType == BtnOnOff.ControlType.Music || this.controlType == BtnOnOff.ControlType.SoundEffects || this.controlType == BtnOnOff.ControlType.UseAutoSelect)
        {
            // Setting isOn here already starts the slide, before OnEnable applies saved values.
            this.isOn = true;
            // Only the SoundEffects switch owns the volume; the others would undo its saved off.
            if (this.controlType == BtnOnOff.ControlType.SoundEffects) NGUITools.soundVolume = 1f;
        }
    }
    /// <summary>
    /// A saved 0 turns a switch Awake set on back off through OnClick, so volume or the
    /// GameController flag changes too; AutoRemoveNotes starts off and turns on only for a saved 1.
    /// OnClick reaches GameController.inst for three types, so that instance must exist by then.
    /// </summary>
    private void OnEnable()
    {
        if (this.controlType == BtnOnOff.ControlType.Music)
        {
            if (UnityEngine.PlayerPrefs.GetInt("Music") == 0 && this.isOn)
            {
                this.OnClick();
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.SoundEffects)
        {
            if (UnityEngine.PlayerPrefs.GetInt("SoundEffects") == 0 && this.isOn)
            {
                this.OnClick();
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.UseAutoSelect)
        {
            if (UnityEngine.PlayerPrefs.GetInt("UseAutoSelect") == 0 && this.isOn)
            {
                this.OnClick();
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.AutoRemoveNotes && UnityEngine.PlayerPrefs.GetInt("AutoRemoveNotes") == 1 && !this.isOn)
        {
            this.OnClick();
        }
    }
    /// <summary>
    /// Saves the current position as 1 or 0 for the four persisted types; the other types write
    /// nothing.
    /// </summary>
    private void OnDisable()
    {
        if (this.controlType == BtnOnOff.ControlType.Music)
        {
            if (this.isOn)
            {
                UnityEngine.PlayerPrefs.SetInt("Music", 1);
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("Music", 0);
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.SoundEffects)
        {
            if (this.isOn)
            {
                UnityEngine.PlayerPrefs.SetInt("SoundEffects", 1);
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("SoundEffects", 0);
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.UseAutoSelect)
        {
            if (this.isOn)
            {
                UnityEngine.PlayerPrefs.SetInt("UseAutoSelect", 1);
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("UseAutoSelect", 0);
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.AutoRemoveNotes)
        {
            if (this.isOn)
            {
                UnityEngine.PlayerPrefs.SetInt("AutoRemoveNotes", 1);
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("AutoRemoveNotes", 0);
            }
        }
    }
    private IEnumerator OnOff()
    {
        bool started = false;
        // Looks up the first TweenPosition on this object or its children on each run.
        TweenPosition tp = base.GetComponentInChildren<TweenPosition>();
        // Plays the tween once, then checks each frame until the tween component is disabled.
        while (true)
        {
            if (!started)
            {
                if (!this._isOn)
                {
                     tp.PlayForward();
                }
                else
                {
                    tp.PlayReverse();
                }
                started = true;
            }
            else if (!tp.enabled)
            {
                break;
            }
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }
        yield break;
    }
    /// <summary>
    /// Flips the switch and applies its effect: volume 1 or 0 for sound effects, and the matching
    /// GameController flag for music, auto-remove-notes and auto-select.
    /// </summary>
    private void OnClick()
    {
        this.isOn = !this.isOn;
        if (this.controlType == BtnOnOff.ControlType.SoundEffects)
        {
            if (this.isOn)
            {
                NGUITools.soundVolume = 1f;
            }
            else
            {
                NGUITools.soundVolume = 0f;
            }
        }
        else if (this.controlType == BtnOnOff.ControlType.Music)
        {
            GameController.inst.playHomeSound = this.isOn;
        }
        else if (this.controlType == BtnOnOff.ControlType.AutoRemoveNotes)
        {
            GameController.inst.removeNotes = this.isOn;
        }
        else if (this.controlType == BtnOnOff.ControlType.UseAutoSelect)
        {
            GameController.inst.focusSame = this.isOn;
        }
    }
}
