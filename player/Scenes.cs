// The host's part of the two scenes: it creates the game's own scripts on named objects, sets
// their fields, wires the buttons and binds the labels, as the scene files would.
using System;
using UnityEngine;

public static class Scenes
{
    public static void Build(int level)
    {
        if (level == 0) new GameObject("AppLovin").AddComponent<AppLovinHandler>();
        else BuildGame();
    }

    static GameObject Make(string name, Component parent, bool active = true)
    {
        return new GameObject(name, parent == null ? null : parent.transform, active);
    }

    static T Widget<T>(string name, Component parent, bool active = true) where T : UIWidget, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Component parent, string text = "")
    {
        UILabel label = Widget<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static UIButton Button(string name, Component parent, Action onClick = null, string text = null)
    {
        UIButton button = Make(name, parent).AddComponent<UIButton>();
        if (onClick != null) button.onClick.Add(onClick);
        if (text != null) button.gameObject.AddComponent<UILabel>().text = text;
        return button;
    }

    static void Bind(object source, string sourceMember, Component target, string targetMember)
    {
        PropertyBinding b = target.gameObject.AddComponent<PropertyBinding>();
        b.source = source;
        b.sourceMember = sourceMember;
        b.target = target;
        b.targetMember = targetMember;
    }

    static T Tween<T>(Component on, float duration) where T : UITweener, new()
    {
        T tween = on.gameObject.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    static void Slide(Component on, float toX)
    {
        Tween<TweenPosition>(on, 0.25f).to = new Vector3(toX, 0f, 0f);
    }

    // The game's texts of GameData shown as labels named after them: "scoreText" -> "Score".
    static void Labels(GameData data, Component parent, params string[] members)
    {
        foreach (string m in members)
            Bind(data, m, Label(char.ToUpper(m[0]) + m.Substring(1, m.Length - 5), parent), "text");
    }

    static void BuildGame()
    {
        int w = Screen.width;
        UIRoot root = Make("UI Root", null).AddComponent<UIRoot>();
        root.gameObject.AddComponent<SizeControl>();
        GameObject game = Make("Game", null);
        GameData data = game.AddComponent<GameData>();
        game.AddComponent<Dealer>();
        GameController gc = game.AddComponent<GameController>();
        game.AddComponent<AudioSource>();
        gc.wrongMoveClip = new AudioClip { name = "wrong" };
        gc.correctMoveClip = new AudioClip { name = "right" };
        gc.oneSetComplete = new AudioClip { name = "set" };
        gc.homeSound = new AudioClip { name = "home" };
        AdInitScript adInit = game.AddComponent<AdInitScript>();

        // Home: the menu and the level panel.
        gc.homeScreen = Widget<UIWidget>("HomeScreen", root);
        AdInitMainMenu adMenu = gc.homeScreen.gameObject.AddComponent<AdInitMainMenu>();
        adMenu.startappGo = Label("StartApp", gc.homeScreen).gameObject;
        gc.menuWidget = Widget<UIWidget>("Menu", gc.homeScreen);
        Slide(gc.menuWidget, -w);
        Button("Play", gc.menuWidget).gameObject.AddComponent<BtnPlay>();
        UIButton resume = Button("Resume", gc.menuWidget);
        resume.gameObject.AddComponent<BtnResume>();
        Bind(gc, "canResume", resume, "isEnabled");
        Button("Stats", gc.menuWidget, gc.ShowStatsScreen);
        Button("Help", gc.menuWidget, gc.ShowHelpScreen);
        Button("Options", gc.menuWidget).gameObject.AddComponent<BtnOptions>();
        Labels(data, gc.menuWidget, "pauseText", "levelText");
        gc.modeWidget = Widget<UIWidget>("Mode", gc.homeScreen);
        Slide(gc.modeWidget, w);
        foreach (Dealer.Level level in new[] { Dealer.Level.Easy, Dealer.Level.Medium, Dealer.Level.Hard, Dealer.Level.Expert })
        {
            LevelButton lb = Button(level.ToString(), gc.modeWidget).gameObject.AddComponent<LevelButton>();
            lb.level = level;
            lb.lockButton = Widget<UISprite>("Locked", lb);
            lb.unlockButton = Widget<UISprite>("Unlocked", lb);
        }
        Button("Back", gc.modeWidget).gameObject.AddComponent<HomeWidget>();

        // Play: the board, the keys and the game's labels.
        gc.playScreen = Widget<UIWidget>("PlayScreen", root, false);
        gc.board = Make("Board", gc.playScreen).AddComponent<Board>();
        for (int r = 1; r <= 9; r++)
        {
            for (int c = 1; c <= 9; c++)
            {
                Cell cell = Make("Cell" + r + c, gc.board).AddComponent<Cell>();
                cell.gameObject.AddComponent<UIButton>().onClick.Add(gc.board.Click);
                cell.labelDigit = Label("Digit", cell);
                cell.labelNotes = Label("Notes", cell);
                cell.buttonLike = Widget<UISprite>("Given", cell);
                cell.hilight = Widget<UISprite>("Light", cell);
            }
        }
        gc.digitButtons = Make("Digits", gc.playScreen);
        gc.digitButtonsTween = new TweenRotation[9];
        gc.noteButtons = Make("NoteKeys", gc.playScreen, false);
        Color grey = new Color(0.5f, 0.5f, 0.5f);
        for (int n = 1; n <= 9; n++)
        {
            UIButton digit = Button("Digit" + n, gc.digitButtons.transform, null, n.ToString());
            digit.gameObject.AddComponent<DigitButton>();
            TweenRotation spin = Tween<TweenRotation>(Make("Spin", digit).transform, 0.5f);
            spin.to = new Vector3(0f, 0f, 360f);
            gc.digitButtonsTween[n - 1] = spin;
            UIButton key = Button("Note" + n, gc.noteButtons.transform, null, n.ToString());
            key.GetComponent<UILabel>().color = grey;
            NoteButton nb = key.gameObject.AddComponent<NoteButton>();
            nb.digit = n;
            nb.offColor = grey;
        }
        gc.hintIcon = Label("HintIcon", gc.playScreen).gameObject;
        gc.hintIcon.SetActive(false);
        gc.hintIconPositionTweener = Tween<TweenPosition>(gc.hintIcon.transform, 0.5f);
        gc.hintIconColorTweener = Tween<TweenColor>(gc.hintIcon.transform, 0.5f);
        gc.hintIconColorTweener.from = new Color(1f, 1f, 1f, 0f);
        gc.hintIconColorTweener.to = Color.white;
        gc.buttonNote = Button("Note", gc.playScreen).gameObject.AddComponent<BtnNote>();
        gc.buttonNote.noteSprite = Widget<UISprite>("NoteIcon", gc.buttonNote);
        gc.buttonNote.editSprite = Widget<UISprite>("EditIcon", gc.buttonNote);
        UIButton hint = Button("Hint", gc.playScreen, null, "");
        hint.isEnabled = false;
        gc.hintBtn = hint;
        gc.board.hintButton = hint.gameObject;
        Bind(data, "hintCount", hint.gameObject.AddComponent<BtnHint>(), "hintCount");
        Button("Home", gc.playScreen).gameObject.AddComponent<BtnHome>();
        Button("HelpInGame", gc.playScreen, gc.ShowHelpScreenGameplay);
        Bind(data, "score", Label("Score", gc.playScreen).gameObject.AddComponent<LblScore>(), "score");
        Bind(data, "mistake", Label("Mistakes", gc.playScreen).gameObject.AddComponent<LblMistake>(), "mistake");
        Label("Time", gc.playScreen).gameObject.AddComponent<LblTime>();
        Label("Multiply", gc.playScreen).gameObject.AddComponent<LblMultiply>();
        MoveInfo moveInfo = Widget<UISprite>("MoveInfo", gc.playScreen).gameObject.AddComponent<MoveInfo>();
        moveInfo.transform.localScale = Vector3.zero;
        TweenScale scale = Tween<TweenScale>(moveInfo, 0.5f);
        scale.onFinished.Add(moveInfo.OnCompleteScaleTween);
        Bind(gc, "WrongMoveTaken", scale, "enabled");
        gc.resultWidget = Widget<UIWidget>("Result", gc.playScreen, false);
        gc.resultWidget.gameObject.AddComponent<AdInitGameOver>();
        Labels(data, gc.resultWidget, "scoreText", "timeText", "resultBestScoreText", "resultBestRunText");
        Bind(data, "reslutPerfectPlay", Label("Perfect", gc.resultWidget), "enabled");
        Button("Done", gc.resultWidget, gc.ShowHomeScreenFromComplete);
        gc.informationWidget = Widget<UIWidget>("Information", gc.playScreen, false);
        Label("Message", gc.informationWidget);
        Button("Close", gc.informationWidget, gc.HideInformation);

        // Stats, options and the two help screens.
        gc.statsScreen = Widget<UIWidget>("StatsScreen", root, false);
        Labels(data, gc.statsScreen, "totalTimeSecText", "totalRunsText", "bestScoreText", "bestRunText", "pefectPlaysText",
            "easyBestScoreText", "easyBestRunText", "easyTimeSecText", "mediumBestScoreText", "mediumBestRunText", "mediumTimeSecText",
            "hardBestScoreText", "hardBestRunText", "hardTimeSecText", "expertBestScoreText", "expertBestRunText", "expertTimeSecText");
        Button("Reset", gc.statsScreen, data.ResetStats);
        Button("Home", gc.statsScreen).gameObject.AddComponent<BtnHome>();
        gc.optionScreen = Widget<UIWidget>("OptionScreen", root, false);
        foreach (BtnOnOff.ControlType type in new[] { BtnOnOff.ControlType.Music, BtnOnOff.ControlType.SoundEffects,
            BtnOnOff.ControlType.AutoRemoveNotes, BtnOnOff.ControlType.UseAutoSelect })
        {
            UIButton sw = Button(type.ToString(), gc.optionScreen);
            sw.gameObject.AddComponent<BtnOnOff>().controlType = type;
            UISprite knob = Widget<UISprite>("Knob", sw);
            TweenPosition tp = Tween<TweenPosition>(knob, 0.2f);
            knob.transform.localPosition = tp.from = new Vector3(-20f, 0f, 0f);
            tp.to = new Vector3(20f, 0f, 0f);
        }
        Button("Home", gc.optionScreen).gameObject.AddComponent<BtnHome>();
        gc.helpScreen = HelpScreen("HelpScreen", root);
        Button("Home", gc.helpScreen).gameObject.AddComponent<BtnHome>();
        gc.helpScreen2 = HelpScreen("HelpScreen2", root);
        Button("Back", gc.helpScreen2, gc.ShowGameFromHelp);

        adInit.homeScreen = gc.homeScreen.transform;
        adInit.playScreen = gc.playScreen.transform;
    }

    // Help pages are blank placeholders: the game's help art is not in the project.
    static UIWidget HelpScreen(string name, UIRoot root)
    {
        UIWidget screen = Widget<UIWidget>(name, root, false);
        Help help = screen.gameObject.AddComponent<Help>();
        for (int i = 1; i <= 3; i++) help.pages.Add(Label("Page" + i, screen));
        Bind(help, "canPrev", Button("Prev", screen, help.ShowPrevPage), "isEnabled");
        Bind(help, "canNext", Button("Next", screen, help.ShowNextPage), "isEnabled");
        Bind(help, "step", Label("Step", screen), "text");
        return screen;
    }
}
