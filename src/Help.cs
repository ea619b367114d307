/*
 * Steps through a list of help pages, keeping one page active at a time. It exposes the page
 * position and whether back or forward moves are possible.
 */
using UnityEngine;
using System.Collections.Generic;

public class Help : MonoBehaviour
{
    public List<UIWidget> pages = new List<UIWidget>();

    public int curPage;

    public bool canPrev
    {
        // Both tests check whether the first or last page object is active rather than reading
        // curPage, and they report false for an empty list.
        get { return pages.Count > 0 && !pages[0].gameObject.activeSelf; }
        set { }
    }

    public bool canNext
    {
        get { return pages.Count > 0 && !pages[pages.Count - 1].gameObject.activeSelf; }
        set { }
    }

    public string step
    {
        // One-based: curPage 0 with four pages gives 1/4.
        get { return (curPage + 1).ToString() + "/" + pages.Count.ToString(); }
        set { }
    }

    void OnEnable()
    {
        curPage = 0;

        for (int i = 1; i < pages.Count; i++)
        {
            pages[i].gameObject.SetActive(false);
        }
		
        // Reopening always returns to the first page; an empty list throws here.
        pages[0].gameObject.SetActive(true);
    }

    public void ShowNextPage()
    {
        if (curPage >= pages.Count - 1) return;
        pages[curPage].gameObject.SetActive(false);
        curPage++;
        pages[curPage].gameObject.SetActive(true);
    }

    public void ShowPrevPage()
    {
        if (curPage < 1) return;
        pages[curPage].gameObject.SetActive(false);
        curPage--;
        pages[curPage].gameObject.SetActive(true);
    }
}
