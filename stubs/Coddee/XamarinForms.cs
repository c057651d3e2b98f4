/*
 * Stand-in for Coddee's Xamarin.Forms layer (no registry serves Coddee): the application and its
 * builder, and the view-model base with views, child view models, commands and navigation.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Coddee.AppBuilder;
using Coddee.Commands;
using Coddee.Xamarin.Forms.AppBuilder;
using Xamarin.Forms;

namespace Coddee.Xamarin.Forms
{
    public class XamarinFormsApplication
    {
        private readonly IContainer _container;

        public XamarinFormsApplication(Guid appId, string appName, IContainer container)
        {
            _container = container;
        }

        public void Run(Action<XamarinFormsApplicationBuilder> build)
        {
            build(new XamarinFormsApplicationBuilder(_container));
        }
    }

    public class ViewModelBase : INotifyPropertyChanged
    {
        internal IContainer Container { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected TRepository GetRepository<TRepository>() => Container.Resolve<TRepository>();

        protected TViewModel CreateViewModel<TViewModel>() where TViewModel : ViewModelBase, new()
        {
            return new TViewModel { Container = Container };
        }

        /// <summary>
        /// Runs OnInitialization; with rethrow false a failure is written to the console instead.
        /// </summary>
        public async Task Initialize(bool rethrow)
        {
            try
            {
                await OnInitialization();
            }
            catch (Exception e) when (!rethrow)
            {
                Console.WriteLine(e);
            }
        }

        protected virtual Task OnInitialization() => Task.CompletedTask;

        protected IReactiveCommand CreateReactiveCommand(Action action) => new ReactiveCommand(action);

        protected void NavigationPush(Page page) => Application.Current.MainPage.Navigation.PushAsync(page);
    }

    public class ViewModelBase<TView> : ViewModelBase where TView : BindableObject, new()
    {
        private TView _view;

        /// <summary>
        /// The view is created once, with this view model as its binding context.
        /// </summary>
        public TView GetDefaultView() => _view ?? (_view = new TView { BindingContext = this });
    }
}

namespace Coddee.Xamarin.Forms.AppBuilder
{
    public class XamarinFormsApplicationBuilder : ApplicationBuilder
    {
        public XamarinFormsApplicationBuilder(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Makes the view model's default view the root of a NavigationPage as the app's main page,
        /// then initializes the view model.
        /// </summary>
        public XamarinFormsApplicationBuilder UseNavigationMainPage<TViewModel, TView>()
            where TViewModel : ViewModelBase<TView>, new()
            where TView : Page, new()
        {
            var viewModel = new TViewModel { Container = Container };
            Application.Current.MainPage = new NavigationPage(viewModel.GetDefaultView());
            _ = viewModel.Initialize(false);
            return this;
        }
    }
}
