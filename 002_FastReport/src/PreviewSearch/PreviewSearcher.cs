/*
 * Walks through the preview's prepared pages one object at a time, asking each searchable object
 * for its text matches, and steps through those matches on repeated calls. The position is kept in
 * the public fields currentPage (1-based), objectIndex and matchIndex, so each call to SearchNext
 * resumes where the last one stopped. StartSearch resets the match position and starts at the
 * tab's current page, while ContinueSearch keeps the position and changes only the search options.
 */
using System;
using System.Drawing;
using FastReport;
using PreviewUI;

namespace PreviewSearch
{
  internal class PreviewSearcher
  {
    PreviewTab previewTab;

    string searchText;

    bool matchCase;

    bool wholeWords;

    public int currentPage;

    public int objectIndex;

    public int matchIndex;

    public CharacterRange[] matches;

    public bool isSearching;

    public bool StartSearch(string value, bool matchCase, bool wholeWords)
    {
      searchText = value;
      this.matchCase = matchCase;
      this.wholeWords = wholeWords;
      currentPage = previewTab.GetCurrentPage();
      matchIndex = -1;
      return SearchNext();
    }

    public bool ContinueSearch(string value, bool matchCase, bool wholeWords)
    {
      searchText = value;
      this.matchCase = matchCase;
      this.wholeWords = wholeWords;
      return SearchNext();
    }

    /// <summary>
    /// The object is searched again on every call and matchIndex picks the next hit. For an object
    /// with two matches, the calls give index 0 and index 1, both returning true; a third call
    /// gives index 2, which is not below 2, so the search moves to the next object. After the last
    /// page, currentPage goes back to 1 and false is returned.
    /// </summary>
    public bool SearchNext()
    {
      isSearching = true;
      while (currentPage <= previewTab.GetPageCount())
      {
        ObjectCollection allObjects = previewTab.GetPreparedPages().GetPage(currentPage - 1).AllObjects;
        while (objectIndex < allObjects.Count)
        {
          ISearchable searchable = allObjects[objectIndex] as ISearchable;
          if (searchable != null)
          {
            matches = searchable.SearchText(searchText, matchCase, wholeWords);
            if (matches != null)
            {
              matchIndex++;
              if (matchIndex < matches.Length)
              {
                previewTab.ScrollToObject(currentPage, (searchable as ComponentBase).AbsBounds.Location);
                previewTab.RefreshPreview();
                return true;
              }
            }
          }
          matchIndex = -1;
          objectIndex++;
        }
        objectIndex = 0;
        currentPage++;
      }
      currentPage = 1;
      isSearching = false;
      return false;
    }

    public PreviewSearcher(PreviewTab previewTab)
    {
      this.previewTab = previewTab;
    }
  }
}
