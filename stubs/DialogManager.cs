// Stand-in for the native dialog plug-in (not its code): it holds the open dialog until the
// player answers it; the start shows it and passes the answer on.
using System;

public class DialogManager
{
    public static readonly DialogManager Instance = new DialogManager();
    public string[] labels = { "Yes", "No", "Cancel" };
    public string title, message;
    Action<bool> answer;

    public bool isOpen { get { return answer != null; } }

    public void SetLabel(string yes, string no, string cancel)
    {
        labels = new[] { yes, no, cancel };
    }

    public void ShowSelectDialog(string title, string message, Action<bool> answer)
    {
        this.title = title;
        this.message = message;
        this.answer = answer;
    }

    public void Answer(bool yes)
    {
        Action<bool> open = answer;
        answer = null;
        if (open != null) open(yes);
    }

    public void Close()
    {
        answer = null;
    }
}
