/*
 * Keeps its own back/forward history for a WebBrowser, fed by Navigated, which the owner must call
 * on every completed navigation. GoBack, GoForward and Refresh move within the list and set
 * _isNavigating, so the resulting Navigated call records nothing. Any other navigation drops the
 * forward entries and appends the new page.
 */
using System;
using System.Collections.Generic;
using Microsoft.Phone.Controls;

namespace Norlight.WindowsPhone
{
    public class WebBrowserHelper
    {
        private IList<Uri> _history = new List<Uri>();
        /// <summary>
        /// Index of the current page in _history; 0 when the history is empty.
        /// </summary>
        private int _historyPosition;
        private readonly WebBrowser _webBrowser;
        private bool _isNavigating;

        public WebBrowserHelper(WebBrowser webBrowser)
        {
            _webBrowser = webBrowser;
        }

        public bool CanGoBack
        {
            get { return _historyPosition > 0; }
        }

        public bool CanGoForward
        {
            // With an empty history Count - 1 is -1, so this is false.
            get { return _historyPosition < _history.Count - 1; }
        }

        public Uri Uri
        {
            // Null when the history is empty.
            get { return _history.Count > 0 ? _history[_historyPosition] : null; }
        }

        public void GoBack()
        {
            if (CanGoBack)
            {
                _historyPosition -= 1;
                _isNavigating = true;
                _webBrowser.Navigate(_history[_historyPosition]);
            }
        }

        public void GoForward()
        {
            if (CanGoForward)
            {
                _historyPosition += 1;
                _isNavigating = true;
                _webBrowser.Navigate(_history[_historyPosition]);
            }
        }

        /// <summary>
        /// Example: with history A,B,C at position 1 after Back, following a link to D keeps A,B,
        /// appends D and moves to position 2.
        /// </summary>
        public void Navigated(Uri uri)
        {
            if (!_isNavigating)
            {
                RemoveHistoryAfter(_historyPosition);
                _history.Add(uri);
                _historyPosition = _history.Count - 1;
            }
            // Cleared on every call, so the flag covers only the next navigation.
            _isNavigating = false;
        }

        public void Refresh()
        {
            if (_history.Count > 0)
            {
                _isNavigating = true;
                _webBrowser.Navigate(_history[_historyPosition]);
            }
        }
       
        private  void RemoveHistoryAfter(int historyPosition)
        {
            if (_history.Count > 0)
            {
                IList<Uri> newHistory = new List<Uri>();
                for (int i = 0; i <= historyPosition; i++)
                {
                    newHistory.Add(_history[i]);
                }
                _history = newHistory;
            }
        }

        public void ClearHistory()
        {
            _history = new List<Uri>();
            _historyPosition = 0;
        }
    }
}
