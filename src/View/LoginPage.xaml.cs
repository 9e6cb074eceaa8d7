/*
 * Signs a user in with the entered credentials and, on success, registers the device for push
 * notifications and opens the main page modally. Saved credentials are filled in when the page is
 * created. A null user result counts as a failed login.
 */
using System;
using Com.OneSignal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace B2bAlvaLixMobilApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        Entry txtuserName, txtPassword; Button btnLogin; ActivityIndicator activity;
        readonly Services.AppServices _apiServices = new Services.AppServices();
        Model.Kullanici _kullanici;

        public LoginPage()
        {
            InitializeComponent();
            // Fills in both fields only when a username and a password are both stored.
            if(Helpers.Settings.Username != null && Helpers.Settings.Password != null)
            {
                txtuserName.Text = Helpers.Settings.Username;
                txtPassword.Text = Helpers.Settings.Password;

            }
        }
        
        async void btnLogin_Clicked(object sender, EventArgs e)
        {
            // Disables the button and shows the spinner while the request runs, so repeated taps
            // cannot start a second login.
            btnLogin.IsEnabled = false;
            activity.IsRunning = true;

            _kullanici = await _apiServices.GetUserAsync(txtuserName.Text, txtPassword.Text);

            if (_kullanici !=null)
            {
                OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID").EndInit();  
                // The tag values come from Helpers.Settings, not from the returned _kullanici
                // object.
                OneSignal.Current.SendTag("KullaniciID", Helpers.Settings.KullaniciID);
                OneSignal.Current.SendTag("YetkiID", Helpers.Settings.YetkiID);

                // Only iOS and Android report a login notification, each with its own platform
                // label. Other platforms skip the call.
                if (Device.RuntimePlatform == "iOS")
                {
                    await _apiServices.GetUserLoginNotification("Apple", "", Convert.ToInt32(Helpers.Settings.FirmaID), Helpers.Settings.AccessToken);
                    
                }

                else if (Device.RuntimePlatform == "Android")
                {
                    await _apiServices.GetUserLoginNotification("Android", "", Convert.ToInt32(Helpers.Settings.FirmaID), Helpers.Settings.AccessToken);
                    
                } 
                btnLogin.IsEnabled = true;
                activity.IsRunning = false;
                // The button and spinner are reset before navigation so the page is usable again
                // if the modal page is closed.
                MainPage mainPage = new MainPage();
                await Navigation.PushModalAsync(mainPage);
            }
            else
            {
                btnLogin.IsEnabled = true;
                activity.IsRunning = false;
                await DisplayAlert("Hatalı Kullanıcı", "Lütfen Bilgilerinizi Kontrol Ediniz", "Ok");
            }
        }
    }
}
