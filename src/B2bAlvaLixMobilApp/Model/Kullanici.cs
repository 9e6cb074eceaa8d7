/*
 * Login reply from api/Kullanici/Giris; GetUserAsync copies each of its four strings into
 * Settings.
 */
namespace B2bAlvaLixMobilApp.Model
{
    public class Kullanici
    {
        public string AccessToken { get; set; }
        public string KullaniciID { get; set; }
        public string YetkiID { get; set; }
        public string FirmaID { get; set; }
    }
}
