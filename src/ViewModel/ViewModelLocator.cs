/*
 * Sets up MvvmLight's SimpleIoc container as the service locator, registers the view models and a
 * navigation service, and exposes each view model as a property for XAML binding. Each getter asks
 * the container; with a plain Register, the container returns one shared instance per type, so
 * repeated reads give the same view model. This constructor must run before any view model is
 * resolved, because MainViewModel takes INavigationService from the locator.
 */
using System;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using SoldeRo.Helpers;
using SoldeRo.ViewModel;
using SoldeRo.View;

namespace SoldeRo.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {

            // From here on, ServiceLocator.Current resolves through SimpleIoc.Default.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<PageYJViewModel>();
            SimpleIoc.Default.Register<PageXSViewModel>();
            SimpleIoc.Default.Register<PageSZViewModel>();
            SimpleIoc.Default.Register<PageTZViewModel>();
            var nav = CreateNavigationService();
            // In the designer, a plain NavigationService is registered by type. At run time, the
            // factory always returns the single configured instance.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                SimpleIoc.Default.Register<INavigationService, NavigationService>();
            }
            else
            {
                SimpleIoc.Default.Register<INavigationService>(() => nav);
            }
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        public MainViewModel Main
        {
            get
            {
                // Resolved lazily on first read and then reused, so the main window and the code
                // share one instance.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }
        public PageYJViewModel YingJian
        {
            get
            {
                // Same shared-instance lookup for the page bound to the "YingJian" key.
                return ServiceLocator.Current.GetInstance<PageYJViewModel>();
            }
        }

        public PageXSViewModel XianShi
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageXSViewModel>();
            }
        }

        public PageSZViewModel SheZhi
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageSZViewModel>();
            }
        }

        public PageTZViewModel TiaoZheng
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageTZViewModel>();
            }
        }


        /// <summary>
        /// Builds the one navigation service used at run time. It maps each page key to its XAML
        /// page.
        /// </summary>
        private INavigationService CreateNavigationService()
        {

            var nav = new NavigationService();
            // These keys are the strings the view models pass to NavigateTo. The URIs point at
            // pages inside the SoldeRo assembly.
            nav.Configure("YingJian", new Uri("/SoldeRo;component/Views/PageYJ.xaml", UriKind.Relative));
            nav.Configure("XianShi", new Uri("/SoldeRo;component/Views/PageXS.xaml", UriKind.Relative));
            nav.Configure("SheZhi", new Uri("/SoldeRo;component/Views/PageSZ.xaml", UriKind.Relative));
            nav.Configure("TiaoZheng", new Uri("/SoldeRo;component/Views/PageTZ.xaml", UriKind.Relative));
            return nav;
        }


        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
