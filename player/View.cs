// What a person would see, printed: the drawn screens and widgets, the board, the keys and
// switches, the labels, the hint icon, the open dialog and the sounds since the last print.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class View
{
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        GameObject root = Engine.objects.Find(o => o.name == "UI Root");
        if (root == null) sb.AppendLine("(splash)");
        else
        {
            sb.AppendLine("screen " + Screen.width + "x" + Screen.height + ", UI height " + root.GetComponent<UIRoot>().manualHeight);
            foreach (GameObject go in Engine.objects)
            {
                if (go.transform.parent == root.transform && UICamera.IsDrawn(go)) ShowScreen(go, sb);
            }
            GameObject icon = Engine.objects.Find(o => o.name == "HintIcon");
            if (icon.activeInHierarchy) sb.AppendLine("hint icon over " + icon.transform.parent.name);
        }
        DialogManager dialog = DialogManager.Instance;
        if (dialog.isOpen) sb.AppendLine("dialog: " + dialog.title + ": " + dialog.message + " [" + dialog.labels[0] + "/" + dialog.labels[1] + "]");
        if (Engine.sounds.Count > 0) sb.AppendLine("sounds: " + string.Join(" ", Engine.sounds));
        Engine.sounds.Clear();
        return sb.ToString().TrimEnd();
    }

    static void ShowScreen(GameObject screen, StringBuilder sb)
    {
        List<string> keys = new List<string>(), shown = new List<string>(), labels = new List<string>();
        sb.AppendLine("== " + screen.name);
        foreach (Transform child in screen.transform.children) Walk(child.gameObject, sb, keys, shown, labels);
        if (shown.Count > 0) sb.AppendLine("shown: " + string.Join(" ", shown));
        if (keys.Count > 0) sb.AppendLine("keys: " + string.Join(" ", keys));
        foreach (string label in labels) sb.AppendLine(label);
    }

    static void Walk(GameObject go, StringBuilder sb, List<string> keys, List<string> shown, List<string> labels)
    {
        if (!UICamera.IsDrawn(go) || go.name == "HintIcon") return;
        Board board = go.GetComponent<Board>();
        UIButton button = go.GetComponent<UIButton>();
        UILabel label = go.GetComponent<UILabel>();
        if (board != null)
        {
            ShowBoard(board, sb);
            return;
        }
        if (button != null)
        {
            keys.Add(Key(go, button, label));
            return;
        }
        if (label != null && label.text != "") labels.Add(go.name + ": " + label.text.Replace("\n", " "));
        else if (go.GetComponent<UIWidget>() != null && !BoundText(go)) shown.Add(go.name);
        foreach (Transform child in go.transform.children) Walk(child.gameObject, sb, keys, shown, labels);
    }

    // A label bound to an empty text shows nothing.
    static bool BoundText(GameObject go)
    {
        PropertyBinding binding = go.GetComponent<PropertyBinding>();
        return binding != null && binding.targetMember == "text";
    }

    // A key: its name, its text where the name lacks it, greyed, a note key on, a switch's knob,
    // and its drawn sprites.
    static string Key(GameObject go, UIButton button, UILabel label)
    {
        string key = go.name;
        if (label != null && label.text != "" && !key.EndsWith(label.text)) key += "=" + label.text;
        if (!button.isEnabled) key += "(grey)";
        if (go.GetComponent<NoteButton>() != null && label.color.g > 0.9f) key += "(on)";
        if (go.GetComponent<BtnOnOff>() != null)
            return key + (go.GetComponentInChildren<TweenPosition>().transform.localPosition.x > 0f ? ":on" : ":off");
        foreach (Transform child in go.transform.children)
        {
            if (child.GetComponent<UISprite>() != null && UICamera.IsDrawn(child.gameObject)) key += "[" + child.name + "]";
        }
        return key;
    }

    // Nine rows: a shown digit or '.', the selected cell in [ ], a lit cell in ( ).
    static void ShowBoard(Board board, StringBuilder sb)
    {
        for (int r = 0; r < 9; r++)
        {
            StringBuilder row = new StringBuilder();
            for (int c = 0; c < 9; c++)
            {
                Cell cell = board.cells[r, c];
                string d = cell.labelDigit.enabled ? cell.labelDigit.text : ".";
                row.Append(cell == board.curCell ? "[" + d + "]" : cell.hilight.enabled ? "(" + d + ")" : " " + d + " ");
                if (c % 3 == 2 && c < 8) row.Append('|');
            }
            sb.AppendLine(row.ToString());
            if (r % 3 == 2 && r < 8) sb.AppendLine("---------+---------+---------");
        }
        Cell cur = board.curCell;
        if (cur && cur.labelNotes.enabled && cur.labelNotes.text != "")
            sb.AppendLine("notes of Cell" + (cur.row + 1) + (cur.col + 1) + ": " + cur.labelNotes.text.Replace("\n", " "));
    }
}
