using UnityEngine;

/// Interface for the page content provider in a paginated view.
public interface IPageProvider {
  /// Returns the spacing to use between pages.
  float GetSpacing();

  /// Returns the number of pages to display.
  int GetNumberOfPages();

  /// Creates and returns the specified page.
  RectTransform ProvidePage(int index);

  /// Removes the specified page.
  void RemovePage(int index, RectTransform page);
}
