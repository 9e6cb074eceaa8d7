/*
 * End-to-end tests that start the stub API as a child process on a free port and point the app at
 * it. Each test drives a Platform with typed lines and asserts on the screen text that comes back.
 * The constructor blocks on the server's output until the "listening on:" line gives the address,
 * and Dispose kills the process. xUnit builds a new instance for each test, so each test gets its
 * own server with data loaded afresh from jobs.json.
 */
using System.Diagnostics;
using B2bAlvaLixMobilApp;
using Com.OneSignal;
using Xamarin.Forms;
using Xunit;

public class Jobs : IDisposable
{
    readonly Process api = Process.Start(new ProcessStartInfo("dotnet", "TransferApi.dll --urls http://127.0.0.1:0 jobs.json") { RedirectStandardOutput = true });
    Platform phone;

    public Jobs()
    {
        var line = "";
        while (!line.Contains("listening on: "))
        {
            line = api.StandardOutput.ReadLine();
        }
        // Port 0 lets the server choose a port. The URL after "on: " gets a trailing slash because
        // the app appends request paths to it directly.
        Constant.BaseApiAddress = line.Split("on: ")[1] + "/";
    }

    public void Dispose() => api.Kill();

    /// <summary>
    /// Sends each line in order and returns only the screen after the last one.
    /// </summary>
    string Type(params string[] lines) => lines.Aggregate("", (_, line) => phone.Send(line));

    string LogIn(string user = "s", string password = "1")
    {
        // Each login builds a new Platform, which starts on the login page, while values saved in
        // settings.json carry over from earlier logins.
        phone = new Platform(new App());
        return Type("txtuserName " + user, "txtPassword " + password, "btnLogin");
    }

    [Fact]
    public void LogInOpensTheDashboardOnlyWithTheRightPassword()
    {
        OneSignal.Current.Tags.Clear();
        Assert.Contains("!! Hatalı Kullanıcı", LogIn(password: "2"));
        Assert.StartsWith("== Dashboard", Type("y", "txtPassword 1", "btnLogin"));
        Assert.Equal("[KullaniciID, 7] [YetkiID, 2]", string.Join(" ", OneSignal.Current.Tags));
    }

    [Fact]
    public void TheLastUserIsRemembered()
    {
        File.Delete("settings.json");
        LogIn();
        Assert.Equal("== \ntxtuserName: s\ntxtPassword: ", new Platform(new App()).Send(""));
    }

    [Fact]
    public void DashboardCountsTheFirmsJobsPerStatus() => Assert.Equal("== Dashboard\n1. Bekliyor | 2 iş, 0 TL", LogIn());

    [Fact]
    public void PendingJobsAreTheFirmsOrTheNoJobLabel()
    {
        LogIn();
        Assert.Equal("== B. İşler\n1. Gar | 555\n2. Otel | 556", Type("tab 2"));
        LogIn("b");
        Assert.Equal("== B. İşler\nlblIsYok: Bekleyen İşiniz Bulunmamaktadır.", Type("tab 2"));
    }

    [Fact]
    public void PullingDownReloadsTheList()
    {
        LogIn();
        var first = phone;
        Type("tab 2");
        LogIn();
        // A second phone takes job 1 through its second context action and confirms with y. The
        // first phone, still showing the old list, then refreshes.
        Type("tab 2", "1 2", "y");
        phone = first;
        Assert.Contains("!! İşler Güncellendi", Type("refresh"));
        Assert.Equal("== B. İşler\n1. Otel | 556", Type("y"));
    }

    [Fact]
    public void TappingAJobCallsItsCustomerOnlyWhenAsked()
    {
        var calls = new StringWriter();
        Console.SetOut(calls);
        LogIn();
        Type("tab 2", "1", "n", "2", "y");
        Assert.Equal("calling 556\n", calls.ToString());
    }

    [Fact]
    public void ReceivedNeedsCommentAndPriceThenLeavesTheList()
    {
        LogIn();
        Assert.Equal("== \ntxtIsAciklamasi: Gar\ntxtTelefonNo: 555\ntxtYorum: \ntxtFiyat: ", Type("tab 2", "1 1"));
        Assert.Contains("!! Yorum ve Fiyat Boş Geçilemez", Type("txtYorum iyi", "btnIsAlindi"));
        Assert.Equal("== B. İşler\n1. Otel | 556", Type("y", "txtFiyat x", "btnIsAlindi", "y", "txtFiyat 150", "btnIsAlindi"));
        Assert.Contains("1. Alındı | 1 iş, 150 TL", Type("tab 1"));
    }

    [Fact]
    public void NotReceivedLeavesTheListOnlyWhenConfirmed()
    {
        LogIn();
        Assert.Contains("!! İş Alınamadı", Type("tab 2", "1 2"));
        Assert.Contains("1. Gar", Type("n", "tab 2"));
        Assert.Equal("== B. İşler\n1. Otel | 556", Type("1 2", "y"));
    }
}
