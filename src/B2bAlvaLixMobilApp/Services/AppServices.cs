/*
 * Wraps each REST endpoint in one method, and every method sends through Call on a single shared
 * HttpClient. Call sends a GET when there is no body and a POST with a JSON body otherwise. It
 * adds a Bearer header when a token is given, throws on a non-success status and deserializes the
 * reply as T. Only the login call sends no token. It is also the only call that writes to
 * Settings, and only when the reply is not null: it stores the user name, the returned token and
 * ids, and an empty password.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using B2bAlvaLixMobilApp.Helpers;
using B2bAlvaLixMobilApp.Model;

namespace B2bAlvaLixMobilApp.Services
{
    public class AppServices
    {
        static readonly HttpClient Client = new HttpClient();

        public async Task<Kullanici> GetUserAsync(string userName, string password)
        {
            var kullanici = await Call<Kullanici>(null, "api/Kullanici/Giris", new { Email = userName, Parola = password });
            if (kullanici != null)
            {
                Settings.Username = userName;
                Settings.Password = ""; // the password is not kept
                Settings.AccessToken = kullanici.AccessToken;
                Settings.KullaniciID = kullanici.KullaniciID;
                Settings.YetkiID = kullanici.YetkiID;
                Settings.FirmaID = kullanici.FirmaID;
            }
            return kullanici;
        }

        public Task<List<Is>> GetIsler(string accessToken) => Call<List<Is>>(accessToken, "api/Is");

        public Task<Is> GetIs(string accessToken, int isID) => Call<Is>(accessToken, "api/Is/" + isID);

        public Task<int> GetIsAlindi(string accessToken, int isID, string yorum, decimal fiyat) => Call<int>(accessToken, "api/Is/Alindi", new { ID = isID, Yorum = yorum, Fiyat = fiyat });

        public Task<int> GetIsAlinamadi(string accessToken, int isID) => Call<int>(accessToken, "api/Is/Alinamadi", new { ID = isID });

        public Task<List<Dashboards>> GetDashboard(string accessToken) => Call<List<Dashboards>>(accessToken, "api/Dashboard");

        public Task<int> GetUserLoginNotification(string platform, string cihazID, int firmaID, string accessToken) => Call<int>(accessToken, "api/Bildirim", new { Platform = platform, CihazID = cihazID, FirmaID = firmaID });

        static async Task<T> Call<T>(string accessToken, string path, object body = null)
        {
            var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, Constant.BaseApiAddress + path) { Content = body == null ? null : JsonContent.Create(body) };
            if (accessToken != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }
            var response = await Client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<T>();
        }
    }
}
