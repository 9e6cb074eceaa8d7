/*
 * Application whose only page, set at construction, is the login page.
 */
using B2bAlvaLixMobilApp.View;
using Xamarin.Forms;

namespace B2bAlvaLixMobilApp
{
    public class App : Application
    {
        public App()
        {
            MainPage = new LoginPage();
        }
    }
}
