// The start: does the phone's part for the app, a typed line at a time.
using B2bAlvaLixMobilApp;
using Xamarin.Forms;

Constant.BaseApiAddress = args.FirstOrDefault() ?? "http://127.0.0.1:5000/";
var phone = new Platform(new App());
// An empty first line prints the opening screen; end of input stops.
for (var line = ""; line != null; line = Console.ReadLine())
{
    Console.WriteLine(phone.Send(line));
}
