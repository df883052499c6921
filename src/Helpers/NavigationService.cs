using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Views;
using SoldeRo.View;

namespace SoldeRo.Helpers
{
    /// <summary>
    /// Shows the configured pages in the main window's Frame.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Uri> pages = new Dictionary<string, Uri>();
        private readonly Stack<string> history = new Stack<string>();

        public string CurrentPageKey { get; private set; }

        public void Configure(string key, Uri page)
        {
            pages[key] = page;
        }

        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        /// <summary>
        /// The key is set before the Frame loads the page, so the page's view model sees it.
        /// </summary>
        public void NavigateTo(string pageKey, object parameter)
        {
            if (CurrentPageKey != null)
            {
                history.Push(CurrentPageKey);
            }
            CurrentPageKey = pageKey;
            MainFrame.Navigate(pages[pageKey], parameter);
        }

        public void GoBack()
        {
            if (MainFrame.CanGoBack)
            {
                CurrentPageKey = history.Pop();
                MainFrame.GoBack();
            }
        }

        private static Frame MainFrame => ((MainWindow)Application.Current.MainWindow).MainFrame;
    }
}
