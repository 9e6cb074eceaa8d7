/*
 * Tabbed page with the dashboard as its first tab and the job page as its second.
 */
using B2bAlvaLixMobilApp.View;
using Xamarin.Forms;

namespace B2bAlvaLixMobilApp
{
    public class MainPage : TabbedPage
    {
        public MainPage()
        {
            Children.Add(new Dashboard());
            Children.Add(new IsPage());
        }
    }
}
