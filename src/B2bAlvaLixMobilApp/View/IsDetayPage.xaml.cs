/*
 * Loads one job's details into the page and sends a comment and price for it. The load fills the
 * labels and an id entry, which the click handler later reads, validates and posts, closing the
 * modal page on a result of 1.
 */
using B2bAlvaLixMobilApp.Helpers;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace B2bAlvaLixMobilApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IsDetayPage : ContentPage
    {
        Label txtIsAciklamasi, txtTelefonNo; Entry txtisID, txtYorum, txtFiyat; Button btnIsAlindi;
        private readonly Services.AppServices _apiServices = new Services.AppServices();
        public IsDetayPage(int isID)
        {
            InitializeComponent();
            // Not awaited, so the page shows before the fields fill.
            IsDetayGetir(isID);

        }
        private async void IsDetayGetir(int isID)
        {
            Model.Is isDetay = await _apiServices.GetIs(Helpers.Settings.AccessToken, isID);
            txtIsAciklamasi.Text = isDetay.Aciklama;
            txtTelefonNo.Text = isDetay.TelefonNo;
            txtisID.Text = isID.ToString();
        }
        private async void btnIsAlindi_Clicked(object sender, EventArgs e)
        {
            string isID = txtisID.Text;
            // A blank comment or an unparsable price like "abc" shows the alert instead.
            if (!string.IsNullOrWhiteSpace(txtYorum.Text) && decimal.TryParse(txtFiyat.Text, out decimal fiyat))
            {
                int sonuc = await _apiServices.GetIsAlindi(Helpers.Settings.AccessToken, Convert.ToInt32(isID), txtYorum.Text, fiyat);
                // Any other result leaves the page open silently.
                if (sonuc == 1)
                {
                    await Navigation.PopModalAsync();
                }

            }
            else
            {
                await DisplayAlert("Yorum ve Fiyat Boş Geçilemez", "", "Tamam");
            }
        }
    }
}
