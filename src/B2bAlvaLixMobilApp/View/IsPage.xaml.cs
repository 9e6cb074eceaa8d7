/*
 * Shows the signed-in user's jobs, fetched from AppServices with the stored access token, and
 * reloads them each time the page appears, on pull-to-refresh, and after a job is reported as not
 * taken. Tapping a row offers to phone that job's customer. Context actions either open a modal
 * detail page for the job id or report the job as not taken. IsleriGetir is async void, so no
 * caller waits for the reload to finish.
 */
using System;
using B2bAlvaLixMobilApp.Helpers;
using B2bAlvaLixMobilApp.Model;
using B2bAlvaLixMobilApp.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace B2bAlvaLixMobilApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IsPage : ContentPage
    {
        Label lblIsYok; ListView lstView;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsleriGetir();
        }

        readonly AppServices _apiServices = new AppServices();
        public IsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the empty-list label from the fetched count and gives every job the same icon path
        /// before binding the list.
        /// </summary>
        public async void IsleriGetir()
        {
            var resultIs = await _apiServices.GetIsler(Settings.AccessToken);
            if (resultIs.Count == 0)
            {
                lblIsYok.IsVisible = true;
            }
            else
            {
                lblIsYok.IsVisible = false;
            }

            foreach (Is item in resultIs)
            {
                item.ResimYolu = "otoIcon.png";
            }
            this.lstView.BindingContext = resultIs;
        }

        private async void lstView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with a null item, so this
            // return stops a second prompt.
            if (e.SelectedItem == null)
            {
                return;
            }
            var lv = (ListView)sender;
            var selectItem = (Is)e.SelectedItem;

            bool answer = await DisplayAlert("Müşteriyi Ara", "Müşteri İle Görüşmek ister misiniz ?", "Ara", "Hayır");
            if (answer)
            {
                var phoneCallTask = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
                if (phoneCallTask.CanMakePhoneCall)
                {
                    var phoneNumber = selectItem.TelefonNo.ToString();
                    phoneCallTask.MakePhoneCall(phoneNumber);
                }
            }
            // Resets the selection so the same row can be tapped again.
            lv.SelectedItem = null;
        }

        private async void lstView_Refreshing(object sender, EventArgs e)
        {
            // Not awaited, so the alert shows and refreshing stops while the reload may still be
            // running.
            IsleriGetir();
            await DisplayAlert("İşler Güncellendi", "", "Tamam");
            lstView.IsRefreshing = false;
        }

        private async void btnIsAlindi_Clicked(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender).CommandParameter;
            // CommandParameter holds the job id, e.g. "42" becomes 42 for the detail page.
            int deger = Convert.ToInt32(mi);
            await Navigation.PushModalAsync(new IsDetayPage(deger));
        }

        private async void btnIsAlinamadi_Clicked(object sender, EventArgs e)
        {
            // Choosing "Alınamadı" returns true, which confirms the report.
            bool answer = await DisplayAlert("İş Alınamadı", "İş Gerçekten Alınamadı mı ?", "Alınamadı", "Alındı");
            if (answer)
            {
                var mi = (MenuItem)sender;
                int deger = Convert.ToInt32(mi.CommandParameter);
                var result = await _apiServices.GetIsAlinamadi(Settings.AccessToken, deger);
                // Reloads only when the service returns 1. Any other result leaves the list as it
                // is.
                if (result == 1)
                {
                    IsleriGetir();
                }
            }
        }

    }
}
