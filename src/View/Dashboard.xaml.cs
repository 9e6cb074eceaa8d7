/*
 * Each time the page appears, it fetches dashboard entries with the stored access token, gives
 * every entry the same icon image, and binds the list to the list view.
 */
using System;
using Xamarin.Forms;

namespace B2bAlvaLixMobilApp.View
{
    public partial class Dashboard : ContentPage
    {
        ListView lstView;
        readonly Services.AppServices _apiServices = new Services.AppServices();

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DashboardGetir();
        }
        public Dashboard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because this is async void, OnAppearing does not wait for it, and any exception from the
        /// service call is not returned to the caller.
        /// </summary>
        public async void DashboardGetir()
        {
            var resultDashboard = await _apiServices.GetDashboard(Helpers.Settings.AccessToken);
            foreach(var dashboard in resultDashboard)
            {
                dashboard.ResimYolu = "otoIcon.png";
            }
            lstView.BindingContext = resultDashboard;
        }
    }
}
